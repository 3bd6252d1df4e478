/*
 * Drives a staged trolley and missile-drop sequence from UI press and release handlers. Each down
 * handler sets a flag and each up handler clears it, and Update reads the flags every frame to
 * step the trolley, door or missile rack toward a fixed local-position limit. Reaching a limit
 * enables the next button's Animator as a prompt, and pressing that button disables it again.
 * dropdown hands six missiles at a time to physics and advances the static index j. Once
 * GameManager.missiles reaches zero, the check pass in Update reveals and scatters the child
 * objects of the dropped missiles and cues the camera.
 */
using UnityEngine;
using UnityEngine.UI;
public class trollycontrol : MonoBehaviour {
    /// <summary>
    /// These stay true between a button's down and up handlers, so Update keeps acting on them for
    /// as long as the button is held.
    /// </summary>
    private bool farward, backwork, drop;
    private bool dooropen, doorclose, missilefarward;
    /// <summary>
    /// once limits the camera cue to a single missile, and check turns on the post-drop pass in
    /// Update.
    /// </summary>
    private bool once,check;
    public GameObject door,missiles,player,terrain;
    public GameObject cam,farwardbtn,openbtn,missilefarwarbtn,dropbtn;
    private GameObject missile;
    /// <summary>
    /// Filled by assign one second after Start, with the first child of each of the 52 children of
    /// the object tagged "missile".
    /// </summary>
    public Transform[] mis;
    public GameObject[] missubchild;
    /// <summary>
    /// Start of the next group of six in mis, so after a drop, j-6 to j-1 is the group just
    /// released; it is static and reset in Start.
    /// </summary>
    public static int j = 0;
    public Text totalmissiles;
    SmoothFollow sf;
    /// <summary>
    /// Applied once per frame and not scaled by deltaTime, so movement speed follows the frame
    /// rate.
    /// </summary>
    private float speed=0.04f;
    // Use this for initialization
    void Start () {
        check = false;
        sf = cam.GetComponent<SmoothFollow>();
        // The "00" format pads to two digits, so 7 shows as "07".
        totalmissiles.text = GameManager.missiles.ToString("00");
        j = 0;
        Invoke("assign",1);
        missile = GameObject.FindGameObjectWithTag("missile");
        once = true;
    
    }
    void assign()
    {
        // Needs mis to have at least 52 slots and the tagged object to have 52 children, each with
        // a child of its own.
        for(int i=0;i<52;i++)
        {
            mis[i] = missile.transform.GetChild(i).transform.GetChild(0);
        }
    }
	// Update is called once per frame
	void Update () {
        if (farward)
        {
            // Steps the trolley until its local z reaches -10.6, then prompts the open button; the
            // player Animation plays only while the trolley moves.
            if (transform.localPosition.z > -10.6f)
            {
                transform.Translate(0, 0, speed * 1);
                player.gameObject.GetComponent<Animation>().enabled = true;
            }
            else
            {
                openbtn.GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            player.gameObject.GetComponent<Animation>().enabled = false;
        }
        if(backwork)
        {
            // Reverse travel stops once local z reaches -6.
            if(transform.localPosition.z<-6f)
            {
                transform.Translate(0,0,speed * -1);
            }
           
        }
        if(dooropen)
        {
            // Opening hides the door at once, while closing slides it along x until local x
            // reaches 0.14.
            door.SetActive(false);
        }
        if(doorclose)
        {
            if (door.transform.localPosition.x < 0.14f)
            {
                door.transform.Translate(1f * speed, 0f, 0f);
            }
        }
        if (missilefarward)
        {
            // The rack moves until local z reaches 1.6, then the drop button is prompted; dropdown
            // accepts a press above 1.5.
            if (missiles.transform.localPosition.z < 1.6f)
            {
                missiles.transform.Translate(0, 0, speed * 1);
            }
            else
            {
                dropbtn.GetComponent<Animator>().enabled = true;
            }
        }
        if(check)
        {
            if (j > 6)
            {
                // Each missile before the latest group, for example indices 5 down to 0 when j is
                // 12, has its child shown once and is shifted by random whole offsets from -15 to
                // 14.
                for (int i = j - 7; i >= 0; i--)
                {
                    if (!mis[i].transform.GetChild(0).gameObject.activeSelf)
                    {
                        mis[i].transform.GetChild(0).gameObject.SetActive(true);
                        mis[i].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
                    }
                }
            }    
            // Each missile in the latest group waits until its local z falls below -8 before its
            // child is shown and shifted.
            if (mis[j - 6].transform.localPosition.z < -8f && !mis[j - 6].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 6].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 6].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
                // Only the first missile revealed in the latest group is retagged and cued to the
                // camera.
                if (once)
                {
                    mis[j - 6].gameObject.tag = "Missilee";
                    sf.call();
                    SmoothFollow.islerp = true;
                    once = false;
                }
            }
            if (mis[j - 5].transform.localPosition.z < -8f && !mis[j - 5].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 5].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 5].transform.Translate(Random.Range(-15, 15),Random.Range(-15, 15), 0);
            }
            if (mis[j - 4].transform.localPosition.z < -8f && !mis[j - 4].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 4].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 4].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
            }
            if (mis[j - 3].transform.localPosition.z < -8f && !mis[j - 3].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 3].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 3].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
            }
            if (mis[j - 2].transform.localPosition.z < -8f && !mis[j - 2].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 2].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 2].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
            }
            if (mis[j - 1].transform.localPosition.z < -8f && !mis[j - 1].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 1].transform.GetChild(0).gameObject.SetActive(true);
                mis[j - 1].transform.Translate(Random.Range(-15, 15), Random.Range(-15, 15), 0);
            }
            // True once mis[j-5] is less than 490 units above the terrain; for example, terrain at
            // 0 and missile at 400 gives -400, which is above -490, so all six child meshes are
            // hidden.
            if (terrain.transform.position.y - mis[j - 5].transform.position.y>-490f && mis[j - 5].transform.GetChild(0).gameObject.activeSelf)
            {
                mis[j - 6].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
                mis[j - 5].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
                mis[j - 4].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
                mis[j - 3].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
                mis[j - 2].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
                mis[j - 1].transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
    public void farwarddown()
    {
        farwardbtn.GetComponent<Animator>().enabled = false;
        farward = true;
        
            
    }
    public void farwardup()
    {
        farward = false;
    }
    public void backwarddown()
    {
        backwork = true;
    }
    public void backworkup()
    {
        backwork = false;
    }
    public void dooropendown()
    {
        // The door opens only past local z -10, which the trolley reaches near its -10.6 stop, and
        // this press prompts the missile button.
        if (transform.localPosition.z < -10f)
        {
            openbtn.GetComponent<Animator>().enabled = false;
            missilefarwarbtn.GetComponent<Animator>().enabled = true;
            dooropen = true;
        }
    }
    public void dooropenup()
    {
        dooropen = false;
    }
    public void doorclosedown()
    {
        doorclose = true;
    }
    public void doorcloseup()
    {
        doorclose = false;
    }
    public void dropdown()
    {
        // Each accepted press uses up one from the count but releases six missiles.
        if (missiles.transform.localPosition.z > 1.5f && GameManager.missiles>0)
        {
            dropbtn.GetComponent<Animator>().enabled = false;
            GameManager.missiles--;
            totalmissiles.text = GameManager.missiles.ToString("00");
            // The rack's 52 slots hold eight groups of six; past the last, j wraps to 0.
            if (j + 6 > 52)
            {
                j = 0;
            }

            // Turning off isKinematic lets each missile fall under physics; with j at 0, missiles
            // 0 to 5 drop and j becomes 6.
            mis[j].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            mis[j + 1].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            mis[j + 2].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            mis[j + 3].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            mis[j + 4].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            mis[j + 5].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            j = j + 6;
            // The last drop starts the check pass in Update.
            if(GameManager.missiles<=0)
            {
                check = true;
            }
        }
    }
    public void dropup()
    {
        drop = false;
    }
    public void missilefarwarddown()
    {
        // The rack can move only after the door has been hidden by opening it.
        if (!door.activeSelf)
        {
            missilefarwarbtn.GetComponent<Animator>().enabled = false;
            missilefarward = true;
        }
    }
    public void missilefarwardup()
    {
        missilefarward = false;
    }
}
