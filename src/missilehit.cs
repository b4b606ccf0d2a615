using UnityEngine;

public class missilehit : MonoBehaviour {

    /// <summary>
    /// Seconds waited by waitforcollider, which Start launches; nothing is done after the wait.
    /// </summary>
    public float timedelay;
    public GameObject explosions;
    /// <summary>
    /// Kill count that JControlledCar.zombieskilled must reach before Update adds the trigger
    /// collider.
    /// </summary>
    public int tagetzombies;
    /// <summary>
    /// True from the frame Update adds the collider until waitforgo removes it, so the collider is
    /// added only once per round.
    /// </summary>
    private bool iscollider;
    public AudioClip blast;

    /// <summary>
    /// Hits counted by Blastcars since the last blast or reset; at five the object explodes.
    /// </summary>
    private int i;
    private Transform arrowshow;

    private void Start () {
       
        iscollider = false;
        explosions.SetActive(false);
		StartCoroutine(waitforcollider());
        i = 0;

	    // On level 1 the arrow-1 pointer is hidden at start and shown again once the obstacle is
	    // armed.
	    if (JControlledCar.currentlevel==1)
	    {
	        arrowshow = GameObject.Find("Arrowshow").transform;
	        foreach (Transform child in arrowshow)
	        {
	            if (child.name == "arrow-1")
	            {
	                child.renderer.enabled = false;
	            }
	        }
	    }
    }
    
    System.Collections.IEnumerator waitforcollider() {
        yield return new WaitForSeconds(timedelay);
    }

    System.Collections.IEnumerator waitfordestoryproceed()
    {
        JControlledCar.destoyproceed.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        JControlledCar.destoyproceed.gameObject.SetActive(false);
    }
    
    void Update() {
        // Arms only when the kill target is met and no object tagged zombie is left; for example,
        // with tagetzombies 3, a third kill while a zombie still exists waits until it is gone.
        if (tagetzombies <= JControlledCar.zombieskilled && iscollider==false && GameObject.FindWithTag("zombie") == null)
        {
            iscollider = true;

            JControlledCar.hurteffect.gameObject.SetActive(false);
            // The collider exists only while armed, so hits cannot count before the kill target is
            // met.
            gameObject.AddComponent<BoxCollider>();
            GetComponent<BoxCollider>().size = new Vector3(20, 4, 3);
            if (JControlledCar.currentlevel == 1)
            {
                foreach (Transform child in arrowshow)
                {
                    if (child.name == "arrow-1")
                    {
                        child.renderer.enabled = true;
                    }
                }

                StartCoroutine(waitfordestoryproceed());
            }
        }
        
        
    }

    void OnTriggerEnter(Collider col) {

        // Only these named sphere clones, or objects tagged Sphere, count as hits.
        if (col.gameObject.name == "sphere1(Clone)" || col.gameObject.name == "sphere2(Clone)" || col.gameObject.name == "sphere3(Clone)" || col.gameObject.name == "sphere4(Clone)" || col.gameObject.name == "sphere5(Clone)" || col.gameObject.name == "sphere6(Clone)" || col.gameObject.tag == "Sphere") {
            Blastcars();
        }
    }


    /// <summary>
    /// After 2 seconds, the kill count and hit count are cleared, the spent collider is removed,
    /// and iscollider is set back to false, so Update can arm the obstacle again with a new one.
    /// </summary>
    System.Collections.IEnumerator waitforgo() {
        yield return new WaitForSeconds(2);
        JControlledCar.stopvehicle = false;
        JControlledCar.zombieskilled = 0;
        i = 0;
        Destroy(GetComponent<BoxCollider>());
        iscollider = false;
        if (JControlledCar.currentlevel==1)
        {
            StartCoroutine(waitforwelldon());
        }
    }

    System.Collections.IEnumerator waitforwelldon()
    {
        arrowshow.gameObject.SetActive(false);
        JControlledCar.welldone.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        JControlledCar.welldone.gameObject.SetActive(false);
    }
    
    void Blastcars() {
        i++;
        // Removes the current shot on every hit, so one projectile counts once.
        Destroy(shoot.bulletshot);
        // Hits one to four only count; the fifth blasts and resets i to zero inside the loop
        // below.
        if (i == 5) {

            GetComponent<AudioSource>().enabled = true;
            audio.PlayOneShot(blast);

            // Each direct child gets physics and is pushed outward from this object's position
            // within a radius of 15.
            foreach (Transform child in transform) {
                child.gameObject.AddComponent<Rigidbody>();
                child.gameObject.AddComponent<BoxCollider>();
                child.rigidbody.mass = 0.2f;
                child.rigidbody.AddExplosionForce(100, transform.position, 15, 1);
                explosions.SetActive(true);
                i = 0;
                // Children of the Gas child also get a rigidbody and the same push.
                if (child.name == "Gas") {
                    foreach (Transform child1 in child) {
                        child1.gameObject.AddComponent<Rigidbody>();
                        Destroy(child1.gameObject.GetComponent<BoxCollider>());
                        child1.rigidbody.mass = 0.2f;
                        child1.rigidbody.AddExplosionForce(100, transform.position, 15, 1);
                    }
                }
            }

            // Turns the trigger off at once so further spheres in the two-second wait before
            // waitforgo destroys it add no hits.
            GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(waitforgo());
        }
        print("hit");

    }

}
