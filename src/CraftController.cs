/*
 * Handles the craft's trigger hits, its remaining hit count and its gun. A hit that is not a turn
 * trigger, ring or fusion object lowers crashlim, shakes the camera and reports the count to the
 * collector child; when the count drops below 1 the collider turns off and the root receives
 * AirCrExpoo. While shibox is set, every trigger is ignored. Holding fire spawns a pair of fuse
 * objects every five frames while blltcnt is above zero, and the count is kept in PlayerPrefs
 * under bullcount.
 */
using UnityEngine;

public class CraftController : MonoBehaviour {

    private int exentype;
    private int goid;
    private int coincount;
    private int time;
    private int distance;
    private int state;
    private float fmx;
    private float fmy;

    private int healthlimit;
    private int blltcnt;
    private int colltype;
    private int colltime;
    private int craftid;
    private int crashlim;
    private bool isfall;
    private bool shibox;
    private int firetime;
    private bool onFire;
    private float speed=0.1f;

    void Awake()
    {
        // Every load resets the stored ammo to 200, which SetDefaults then reads back.
        PlayerPrefs.SetInt("bullcount",200);
    }

    void Update()
    {
        // Fire loop: SendFusion sets firetime to 5, and the countdown to 0 fires the next pair.
        if(onFire && firetime>0)
        {
            firetime--;
            if(firetime<=0)
            {
                SendFusion();
            }
        }
        // TakedShield's collider comes back after its 256 frames.
        if(colltime>0 && --colltime==0)
        {
            collider.enabled=true;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        // Rings and turn triggers are skipped too while the shield is on.
        if(shibox==true)
        {
            return;
        }
        if(other.tag.Equals("trap"))
        {
            crashlim--;
            Camera.main.SendMessage("Vibra");
            if(crashlim<1)
            {
            transform.collider.enabled=false;
            // On the last hit a trap object is also hidden.
            other.gameObject.SetActive(false);
                PlayerPrefs.SetInt("bullcount",blltcnt);
            transform.root.SendMessage("AirCrExpoo",transform.position);
            }
            // Sent after every hit, including the last one, so the collector sees the count reach
            // 0.
            transform.Find("collector").SendMessage("SetCraftPower",crashlim);
        }
        else if(other.tag.Equals("vircol"))
        {
            transform.root.SendMessage("VirageRotate",other.transform.position);
        }
        else if(other.tag.Equals("oval"))
        {
            other.transform.Find("effect").gameObject.SetActive(true);
            transform.Find("collector").SendMessage("TakeRing");
        } 
        else if(other.tag.Equals("fusion"))
        {
            // The craft's own fuse shots never cost a hit.
            return;
        }
        else
        {
            crashlim--;
            Camera.main.SendMessage("Vibra");
            if(crashlim<1)
            {
            transform.collider.enabled=false;
            transform.root.SendMessage("AirCrExpoo",transform.position);
            // The object that caused the crash is passed through the root to walley.
            transform.root.SendMessage("OtherObje",other.transform);
                PlayerPrefs.SetInt("bullcount",blltcnt);
            }
            transform.Find("collector").SendMessage("SetCraftPower",crashlim);
        }
    }

    void TakedShield()
    {
        collider.enabled=false;
        colltype=1;
        // 256 frames is about 4.3 s at 60 fps.
        colltime=256;
    }

    private void SetDefaults()
    {
        craftid=PlayerPrefs.GetInt("crfselid");
            // Crafts 0 to 3 and any unknown id survive 2 hits, crafts 4 to 7 survive 3.
            switch(craftid)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    crashlim=2;
                    transform.Find("collector").SendMessage("SetCraftPower",2);
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    crashlim=3;
                    transform.Find("collector").SendMessage("SetCraftPower",3);
                    break;
                default :
                    crashlim=2;
                    transform.Find("collector").SendMessage("SetCraftPower",2);
                    break;
            }

        
        // Upper bound for AddHealthBar.
        healthlimit=crashlim;
        blltcnt=PlayerPrefs.GetInt("bullcount");
        Camera.main.SendMessage("BulletAttacked",blltcnt);
    }


    public void Falling()
    {
        isfall=true;
    }

    void SendFusion()
    {
        if(blltcnt>0)
        {
            //Fusion
            blltcnt--;
        // Each fuse is placed in craft space at x -5 or x 5, takes the rig's rotation and is then
        // unparented so it flies on its own.
        GameObject fuse1= (GameObject)Instantiate(Resources.Load("gifts/fuse"));
        fuse1.transform.parent=transform;
        fuse1.transform.localPosition= new Vector3(-5,-2,4);
        fuse1.transform.eulerAngles=transform.parent.transform.eulerAngles;
        fuse1.transform.parent =null;

        GameObject fuse2= (GameObject)Instantiate(Resources.Load("gifts/fuse"));
        fuse2.transform.parent=transform;
        fuse2.transform.localPosition= new Vector3(5,-2,4);
        fuse2.transform.eulerAngles=transform.parent.transform.eulerAngles;
        fuse2.transform.parent =null;

        Camera.main.SendMessage("BulletAttacked",blltcnt);
        // At 60 fps this fires about 12 pairs per second; with no ammo left firetime stays 0 and
        // the loop stops, and TakedBullet does not start it again until PressedFire.
        firetime=5;
        }
        
    }

    public void SetShibox()
    {
        shibox=true;
    }

    public void NotShibox()
    {
        shibox=false;
    }

    public void PressedFire()
    {
        onFire=true;
        SendFusion();

        // The loop sound starts only if ammo is left after the first pair.
        if(blltcnt>0)
        {
            transform.root.SendMessage("ShotSfx");
            //Fire sound
        }
    }

    public void NoFire()
    {
        onFire=false;
        transform.root.SendMessage("ShotFinSfx");
    }

    public void AddHealthBar()
    {
        // Example: craft 5 with 1 hit left goes to 2, then to 3, and after that the count does not
        // change.
        if(crashlim<healthlimit)
        {
            crashlim++;
            transform.Find("collector").SendMessage("SetCraftPower",crashlim);
        }
    }

    public void TakedBullet(int bcnt)
    {
        blltcnt+=bcnt;
        Camera.main.SendMessage("BulletAttacked",blltcnt);
    }

    public void AddWatched()
    {
        // Re-enables the collider and restores one hit, and stops any firing in progress.
        transform.collider.enabled=true;
        AddHealthBar();
        if(onFire)
        {
        onFire=false;
        transform.root.SendMessage("ShotFinSfx");
        }

    }
}
