/*
 * Drives an on-screen joystick knob from touches on the left of the screen. The first touch that
 * begins at x below 540 pixels sets an anchor point and a finger id. Moving touches there push the
 * knob 8 units toward the drag direction from that anchor, added to a base point. The base point
 * snaps to fixed offsets from the start position when the knob crosses set limits. When the
 * anchoring finger lifts, the knob and the base point both return to the start position.
 */
using UnityEngine;
public class Lbtn : MonoBehaviour {
	private Vector3 Origin;
	private bool bInput;
	private int m_FingerId;
	private Vector3 m_BtnPos;
	Vector3 m_CurrentPos ;
    /// <summary>
    /// This is the base point that the step is added to. It keeps its last snapped value until a
    /// limit is crossed again or the anchoring finger lifts.
    /// </summary>
    Vector3 m_TempPos;
	// Use this for initialization
	void Start () {
        Origin = this.transform.position;
        m_TempPos = Origin;
        bInput = false;
	}
	
	// Update is called once per frame
	void Update () {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {

                // Only the first touch to begin left of x=540 records an anchor, so a second finger
                // does not move the joystick's reference point.
                if (!bInput)
                {
                    if (touch.position.x < 540)
                    {
                        m_BtnPos = touch.position;
                        m_FingerId = touch.fingerId;
                        bInput = true;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // On release of the anchoring finger the knob goes back to where it was at Start.
                if (touch.fingerId != m_FingerId)
                    continue;
                m_TempPos = Origin;
                transform.position = Origin;
                bInput = false;
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Moved and Stationary touches are not checked against m_FingerId, so any finger
                // left of x=540 steers the knob. With no anchor held, the step is measured from
                // the last anchor recorded.
                if (!bInput)
                {
                    if (touch.position.x < 540)
                    {
                        m_CurrentPos.x = touch.position.x - m_BtnPos.x;
                        m_CurrentPos.y = touch.position.y - m_BtnPos.y;
                        m_CurrentPos.z = 0;
                        // Only the direction is kept. A drag of (6, 8) pixels from the anchor
                        // normalizes to (0.6, 0.8) and scales to a step of (4.8, 6.4). A touch
                        // exactly on the anchor gives a zero step, so the knob sits on the base
                        // point.
                        m_CurrentPos = m_CurrentPos.normalized * 8.0f;

                        SNLog.Log(transform.position.y + m_CurrentPos.x + ": originX: " + Origin.y);
                        // Each limit tests the knob's current position plus the step. Crossing one
                        // sets that axis of the base point to a fixed offset from Origin: at x
                        // 125, a step of 4.8 reaches 129.8, so the base x becomes Origin.x + 29.
                        if (transform.position.x + m_CurrentPos.x >= +128)
                        {
                            m_TempPos.x = Origin.x + 29.0f;
                        }
                        if (transform.position.x + m_CurrentPos.x <= +72)
                        {
                            m_TempPos.x = Origin.x - 27.0f;
                        }
                        if (transform.position.y + m_CurrentPos.y >= +95)
                        {
                            m_TempPos.y = Origin.y + 20.0f;
                        }
                        if (transform.position.y + m_CurrentPos.y <= +55)
                        {
                            m_TempPos.y = Origin.y - 20.0f;
                        }

                        // The step's z is zero, so the knob keeps the base point's z, which stays
                        // Origin.z.
                        transform.position = m_TempPos + m_CurrentPos;
                        continue;
                    }
                }
                if (touch.position.x < 540)
                {
                		
                

                    m_CurrentPos.x = touch.position.x - m_BtnPos.x;
                    m_CurrentPos.y = touch.position.y - m_BtnPos.y;
                    m_CurrentPos.z = 0;
                    m_CurrentPos = m_CurrentPos.normalized * 8.0f;

                    SNLog.Log(transform.position.y + m_CurrentPos.x +": originX: " + Origin.y);
                    if (transform.position.x + m_CurrentPos.x >= +128)
                    {
                        m_TempPos.x = Origin.x + 29.0f;
                    }
                    if (transform.position.x + m_CurrentPos.x <= +72)
                    {
                        m_TempPos.x = Origin.x - 27.0f;
                    }
                    if (transform.position.y + m_CurrentPos.y >= +95)
                    {
                        m_TempPos.y = Origin.y + 20.0f;
                    }
                    if (transform.position.y + m_CurrentPos.y <= +55)
                    {
                        m_TempPos.y = Origin.y - 20.0f;
                    }

                    transform.position = m_TempPos + m_CurrentPos;
                }
                
            }
		}
    }
}
