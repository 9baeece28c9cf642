using UnityEngine;

public class SNBullet : MonoBehaviour {

    public float speed = 5f;
    LayerMask bulletMask;

	// Use this for initialization
	void Start () {
        bulletMask = LayerMask.GetMask("Shootable");
        // Destroy Bullet after 3.5 seconds
        Destroy(gameObject, 3.5f);
	}
	
	// Update is called once per frame
	void Update () {
    }

    void OnTriggerEnter(Collider other)
    {
        // Check if we hit an enemy
        Collider[] cols = Physics.OverlapSphere(transform.position, 1, bulletMask);
        // Any Shootable collider within one unit that has a Rigidbody removes the bullet.
        // Colliders without a Rigidbody are skipped.
        for (int i = 0; i < cols.Length; i++)
        {
            Rigidbody rigidbody = cols[i].GetComponent<Rigidbody>();

            if (!rigidbody)
                continue;

            Destroy(gameObject);
        }
    }

}
