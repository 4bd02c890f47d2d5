/*
 * Lobs a ballistic projectile from this object at the player, repeating while ManaGer._isplay is
 * set. Start spawns one projectile and one ground marker, and every throw reuses them. Update
 * counts time and calls Call, which picks a random whole-second gap of 7–13 and starts
 * SimulateProjectile. That coroutine marks the landing spot and stops this object's Emty speed for
 * 1.5 seconds. It then moves the projectile along the arc and, if the projectile's collider is
 * still enabled on landing, shows its child effect and plays a second sound.
 */
using UnityEngine;
using System.Collections;

public class ThrowSimulation : MonoBehaviour {

	public Transform Target;
	public float firingAngle = 45.0f;
	public float gravity = 9.8f;
	public GameObject danrada;
	public GameObject ngamrada;
	public Transform Projectile;
	private Transform myTransform;
	private GameObject bullet;
	private GameObject bulletngam;
	public GameObject rada;
	private float time=0;
	private float nextthrow;
	private float ran2;
	void Awake()
	{
		myTransform = transform;
	}
	void Update()
	{
		rada.transform.Rotate(0,150*Time.deltaTime,0);
		if(ManaGer._isplay ){
			time +=Time.deltaTime;
			// nextthrow starts at 0, so the first throw happens on the first frame of play; later
			// gaps come from Call.
			if(time>=nextthrow){
				Call();
				time=0;
			}
		}

	}
	void Start ()
	{
		Target =Playermuving.Instance.gameObject.transform;
		bullet=Instantiate(danrada,transform.position,transform.rotation);
		bulletngam=Instantiate(ngamrada,transform.position,transform.rotation);
		Projectile = bullet.transform;
		Projectile.gameObject.SetActive(false);
			bulletngam.gameObject.SetActive(false);
	}
	void Call (){
		nextthrow =Random.Range(7,14);
		StartCoroutine(SimulateProjectile());
	}

	IEnumerator SimulateProjectile()
	{
		
		Projectile.SetParent(null);
		Projectile.position = myTransform.position + new Vector3(0, 1.0f, 0);		
		
		float target_Distance = Vector3.Distance(Projectile.position, Target.position);
		
		
		// This is the range formula d = v²·sin(2θ)/g solved for v², so the square root is taken
		// below; with θ = 45 and g = 9.8, a 10 unit distance gives 98 and a speed near 9.9.
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

		
		float flightDuration = target_Distance / Vx;
		

		Projectile.rotation = Quaternion.LookRotation(Target.position - Projectile.position);
		
		float elapse_time = 0;
		bulletngam.transform.position =new Vector3(Target.position.x,-0.092f,Target.position.z);
		
		this.GetComponent<Emty>()._speed = 0;
		
		bulletngam.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		
		this.transform.Find("audi").transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();
		this.GetComponent<Emty>()._speed = 0.8f;
		Projectile.gameObject.SetActive(true);
		
		while (elapse_time < flightDuration)
		{
			
			// Translate works in local space and the projectile was turned to face the target, so
			// z carries the forward speed and y the vertical speed, which gravity reduces as
			// elapsed time grows.
			Projectile.Translate(0,(Vy - (gravity * elapse_time)) * Time.deltaTime,	Vx * Time.deltaTime);
			
			elapse_time += Time.deltaTime;
			
			yield return null;
		}
		bulletngam.gameObject.SetActive(false);
		if(Projectile.GetComponent<SphereCollider>().enabled){
			Projectile.transform.GetChild(0).gameObject.SetActive(true);
			Invoke("Off",2);
			yield return new WaitForSeconds(0.5f);
				this.transform.Find("audi").transform.GetChild(1).gameObject.GetComponent<AudioSource>().Play();
		}
	}
	void OnDestroy(){
		Destroy(Projectile.gameObject);
		Destroy(bulletngam);
	}
	void Off(){
		Projectile.gameObject.SetActive(false);
		Projectile.GetChild(0).gameObject.SetActive(false);
	}
}
