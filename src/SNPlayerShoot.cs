using UnityEngine;
using System.Collections;

/// <summary>
/// Fires a bullet every timeBetweenBullets seconds while the player is shooting, the game is not
/// paused and HP is above 0.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SNPlayerShoot : MonoBehaviour
{
	public Rigidbody m_bullet;
	public int damagePerShot = 20; 
	public float timeBetweenBullets = 0.15f;
	public float range = 100f; 

	float timer;
	Ray shootRay; 
	RaycastHit shootHit; 
	int shootableMask;                          // A layer mask so the raycast only hits things on the shootable layer.
	ParticleSystem gunParticles; 
	AudioSource gunAudio;
	float effectsDisplayTime = 0.2f;

	public AudioClip fireSfx;
	public AudioClip TargetSfx;

	void Awake ()
	{
		shootableMask = LayerMask.GetMask ("Shootable");
		gunParticles = GetComponent<ParticleSystem> ();
		gunAudio = GetComponent<AudioSource> ();

		GameObject go = GameObject.FindGameObjectWithTag ("Player");
		m_myplayer = go.GetComponent<SNPlayer> ();
		if (m_myplayer == null) {
			SNLog.Log("player data is null.... please check TemplateCharacterTable....");
		}
	}

	private SNPlayer m_myplayer;

	void Update (){
		timer += Time.deltaTime;
		// Time.timeScale of 0 means paused; timer still grows during pause, so the first shot
		// after resuming fires at once.
		if(m_myplayer.m_bShoot && timer >= timeBetweenBullets && Time.timeScale != 0 && m_myplayer.PlayerValue.m_HP > 0) {
			StartCoroutine (Shoot ());
			if (fireSfx != null) {
				StartCoroutine(Soundfx(fireSfx));
			}
		}

		if(timer >= timeBetweenBullets * effectsDisplayTime) {
			DisableEffects ();
		}
	}


	public void DisableEffects () {
	}

    IEnumerator Soundfx(AudioClip _clip)
    {
		gunAudio.PlayOneShot (_clip, 0.9f);
        yield return null;
    }

	IEnumerator Shoot ()
	{
		timer = 0f;
		Quaternion turnRotation = Quaternion.Euler(90f, 90f, 0f);
		Rigidbody shellInstance = Instantiate (m_bullet, transform.position, transform.rotation * turnRotation) as Rigidbody;
		// The bullet is only visual; damage comes from the raycast below, which hits instantly
		// regardless of where the bullet travels.
		shellInstance.velocity = 20f * transform.forward;

		gunParticles.Stop ();
		gunParticles.Play ();

		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;

		// Only colliders on the Shootable layer within range are hit, and a dead enemy takes no
		// further damage.
		if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {
			SNEnemy enemy_obj = shootHit.collider.GetComponent<SNEnemy> ();
			if (enemy_obj != null && !enemy_obj.isDead ()) {

                // Damage uses the player's m_att value, not damagePerShot.
                int iAtt = m_myplayer.PlayerValue.m_att;
                enemy_obj.TakeDemage(iAtt, shootHit.point);

                if (TargetSfx != null)
                {
                	StartCoroutine(Soundfx(TargetSfx));
				}
			}
		}

		yield return null;
	}
}
