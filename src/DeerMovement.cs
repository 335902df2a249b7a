/*
 * Moves one deer according to the saved level. Levels 1-5 stand looking, 6-7 randomly look or
 * wander, 8 and 10 first run toward the middle spawner, and 9 runs straight to survival point one
 * and is removed there. After the gun fires, a deer still alive one second later flees toward a
 * survival point. In levels 1-5, reaching it fails the level through ButtonScript. In every level,
 * SurvivalPiontFunction then chooses a different point and the run continues. A bullet collision
 * stops the deer, adds to DeerKilled and destroys it. number and run hold its state, with 6
 * meaning the one-off setup is done.
 */
using UnityEngine;
using System.Collections;

public class DeerMovement : MonoBehaviour
{
    private ButtonScript buttonscript;
    public float Speed = 10f;
    public Transform Myself;
    public Gun gunFire;
    public SpawnerStartLevel spawner;
    public bool bulletHit;
    public bool dead;
    public Vector3 targetPosition;
    public GameObject pointToSurvive,pointToSurvive1;
    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this is 1 or 2.
    /// </summary>
    public int findServivalPoint;
    public int level;
    public int number;
    public bool run;
    public int newServivalPiont;
    /// <summary>
    /// The last point chosen, so that SurvivalPiontFunction never picks the same point twice in a
    /// row.
    /// </summary>
    private int backupServivalPoint;
    /// <summary>
    /// Ensures waitFunction starts only once per flight; it is set back to true when a deer stops
    /// or picks a new point.
    /// </summary>
    public bool runOneTime=true;
    /// <summary>
    /// Number of frames left before a wandering deer picks a new random target; it counts frames,
    /// not seconds.
    /// </summary>
    public int timethink;
    void Start()
    {
        level = PlayerPrefs.GetInt("level");
        buttonscript = GameObject.FindGameObjectWithTag("GeneralScript").GetComponent<ButtonScript>();
        spawner = GameObject.Find("DeerSpawner").GetComponent<SpawnerStartLevel>();
        gunFire = GameObject.Find("M24_Gun").GetComponent<Gun>();

        if (level < 6 && level > 0)
        {
            Myself.animation.CrossFade("WLObjDeer_Looking");
            Myself.animation["WLObjDeer_Looking"].speed = 0.5f;
            // Random facing, with Y rotation frozen so physics does not spin the deer.
            transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
            transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
        }
        else if (level == 7 || level == 6)
        {
            number = Random.Range(1, 3);
        }
        if (level == 8)
        {
            run = true;
            newServivalPiont = 3;
            pointToSurvive1 = GameObject.Find("DeerSpawnermMid");
        }
        if (level == 10)
        {
            run = true;
            newServivalPiont = 3;
            pointToSurvive1 = GameObject.Find("DeerSpawnermMid");
        }
        findServivalPoint = Random.Range(1, 3);
        backupServivalPoint=findServivalPoint;
        Speed = 15f;
        if (findServivalPoint == 1)
        {
            pointToSurvive = GameObject.Find("SurvivalPointOne");
        }
        else if (findServivalPoint == 2)
        {
            pointToSurvive = GameObject.Find("SurvivalPointTwo");
        }
    }

    void Update()
    {
        if(runOneTime)
        {
            // bulletFired is read from the gun, so any shot starts this, not only one aimed at
            // this deer.
            if(gunFire.bulletFired)
            {
                runOneTime = false;
                StartCoroutine(waitFunction());
            }
        }

        if (level==9)
        {
            if (level == 9)
            {
                // Level 9 deer always head for survival point one and are destroyed within 2 units
                // of it.
                pointToSurvive = GameObject.Find("SurvivalPointOne");
            }

            targetPosition = pointToSurvive.transform.position;
            Myself.animation.CrossFade("WLObjDeer_Running_B");
            targetPosition.y = transform.position.y;
            transform.LookAt(targetPosition);
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * 12);

            if (Vector3.Distance(this.gameObject.transform.position, pointToSurvive.transform.position) <= 2)
            {
                Destroy(this.gameObject, 1);
            }
        }
        if(number==1)
        {
            newServivalPiont = 0;
            Myself.animation.CrossFade("WLObjDeer_Looking");

            transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
            transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
            Myself.animation["WLObjDeer_Looking"].speed = 0.5f;
            // Setting number to 6 makes this look setup run only once.
            number = 6;
        }
        if(number==2)
        {
            newServivalPiont = 0;
            Myself.animation.CrossFade("WLObjDeer_Walking");
            if (timethink <= 0)
            {
                // New target with x in 200-349 and z in 250-499, chosen again after 200-399
                // frames.
                targetPosition = new Vector3(Random.Range(200, 350), 0, Random.Range(250, 500));
                timethink = Random.Range(200, 400);
            }
            else
            {
                timethink--;
            }
            // The target's y is set to the deer's height so LookAt does not tilt it and
            // MoveTowards stays level.
            targetPosition.y = transform.position.y;
            transform.LookAt(targetPosition);
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * 6);
        }
        if (bulletHit)
        {
            run = false;
            // Fleeing overrides looking and wandering.
            number = 6;
            targetPosition = pointToSurvive.transform.position;
            Myself.animation.CrossFade("WLObjDeer_Running");
            targetPosition.y = transform.position.y;
            transform.LookAt(targetPosition);
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);

            if (Vector3.Distance(this.gameObject.transform.position, pointToSurvive.transform.position) <= 2)
            {
                // In levels 1-5 an escaped deer fails the level. All levels then fall through to
                // pick the next point.
                if (level < 6 && level > 0)
                {
                    buttonscript.LevelFailed = true;
                    Destroy(this.gameObject, 1);
                }
                SurvivalPiontFunction();
            }

        }

        if (run)
        {
            number = 6;
            targetPosition = pointToSurvive1.transform.position;
            Myself.animation.CrossFade("WLObjDeer_Running");
            targetPosition.y = transform.position.y;
            transform.LookAt(targetPosition);
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * Speed);
          
            if (newServivalPiont == 3)
            {
                // The threshold is redrawn each frame from -10 to 79, so the stopping distance
                // varies; a negative draw never matches. On stopping, the deer looks or wanders
                // again and can be startled by the next shot.
                if (Vector3.Distance(this.gameObject.transform.position, pointToSurvive1.transform.position) <= Random.Range(-10, 80))
                {
                    number = Random.Range(1, 3);
                    runOneTime = true;
                    bulletHit = false;
                    run = false;
                }
            }
            else if (Vector3.Distance(this.gameObject.transform.position, pointToSurvive1.transform.position) <= 2)
            {
                if (level < 6 && level > 0)
                {
                    Destroy(this.gameObject, 1);
                }
                SurvivalPiontFunction();
            }

        }
    }
    IEnumerator waitFunction()
    {
        yield return new WaitForSeconds(1);
        // A deer shot within the second is already dead and does not start fleeing.
        if (!dead)
        {
            bulletHit = true;
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag=="Bullet")
        {
            // Setting level to 0 turns off the level-9 branch and the level 1-5 failure checks in
            // Update.
            level = 0;
            number = 6;
            run = false; 
            dead = true;
            bulletHit = false;
            runOneTime = false;
            Speed = 0;
            print("Collision Bullet");
            Myself.animation.CrossFade("WLObjDeer_Sleeping");
            buttonscript.DeerKilled++;
            // The deer is destroyed after 5 seconds and the bullet immediately.
            Destroy(this.gameObject, 5);
            Destroy(col.gameObject);
          
        }
    }
    void SurvivalPiontFunction()
    {
        bulletHit = false;
        runOneTime = true;
        // Draws 1 to 3 and redraws until it differs from the last point. Example: after point 2,
        // draws continue until 1 or 3 comes up; 3 is the middle spawner.
        newServivalPiont = Random.Range(1, 4);
        while (true)
        {

            if (newServivalPiont == backupServivalPoint)
            {
                newServivalPiont = Random.Range(1, 4);
            }
            else if (newServivalPiont != backupServivalPoint)
            {
                backupServivalPoint = newServivalPiont;
                if (newServivalPiont == 1)
                {
                    pointToSurvive1 = GameObject.Find("SurvivalPointOne");
                }
                else if (newServivalPiont == 2)
                {
                    pointToSurvive1 = GameObject.Find("SurvivalPointTwo");
                }
                else if (newServivalPiont == 3)
                {
                    pointToSurvive1 = GameObject.Find("DeerSpawnermMid");
                }
                run = true;
                break;
            }
            
        }
    }
}
