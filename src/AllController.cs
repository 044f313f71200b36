/*
 * Flies the player's craft rig along a chain of follow points, counts distance, tracks mission
 * goals and passes crash, pause and power-up events between the craft, the track object walley,
 * the main camera and the craft's collector child. Awake sets gamestate to -1 so Update moves
 * nothing until SetGoState sets it to 0. Start spawns the selected craft prefab and sets the speed
 * and distance rate. In state 0, Update moves toward follow, adds roadmux to meter every fifth
 * frame and checks the distance goal (missionType 2) or the time goal (missionType 3). A crash
 * passes through states 1, 2 and 3 to the final canvas and a reached goal through 9 to 10, while
 * pausesecond collects the seconds spent outside flight so the time goal counts only flying time.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllController : MonoBehaviour {

    public RectTransform timeack;

    /// <summary>
    /// Distance shown in the road texts; it grows by roadmux on every fifth flying frame and is
    /// sent to the collector on crash and on completion.
    /// </summary>
    private int meter;
    /// <summary>
    /// Frame counter from 1 to 5 that paces the meter step.
    /// </summary>
    private int writime;

    public RectTransform shield;
    public Text[] roads = new Text[2];
    public Text[] timatack= new Text[ 2];

    public Transform walley;



    /// <summary>
    /// These initial values hold only until Start and CraftProperties overwrite them.
    /// </summary>
    private float airspeed=120f;
    private float airlimit=720f;
    private float speed=0.1f;

    public AudioSource craftsound;
    public AudioSource shotgun;
    public AudioSource shotfin;
    public AudioSource  biplane;

    /// <summary>
    /// -1 means paused or not started, 0 flying, 1 crashed and waiting, 2 a one-frame step, 3 final
    /// canvas shown, 9 goal reached and coasting, 10 ended, and -8 is set by SetSlowly; Update has
    /// no branch for -1, -8, 3 or 10, so the rig stands still in those states.
    /// </summary>
    private int gamestate;
    private float nitrospeed;
    /// <summary>
    /// Deadline in whole seconds, two seconds after a crash or a reached goal, compared with the
    /// rounded level time.
    /// </summary>
    private int time;
    private int timespeed;
    private int second;
    /// <summary>
    /// Seconds kept out of the time goal; SetGoState, PauseFinished and Watched add to it.
    /// </summary>
    private int pausesecond=0;
    /// <summary>
    /// Rounded level time when the last pause, crash or watch began; the next resume subtracts it.
    /// </summary>
    private int curresecond;

    private int craftid;
    private bool isRotate;
    private int mission;
    public GameObject expoo;
    private Vector3 follow;
    private Vector3 rfollow;
    private int stonerain;
    private Vector3 sfollow;
    /// <summary>
    /// Distance added per meter step; GetDx2 and GetNitro multiply it and NotDx2 and NotNitro
    /// divide it back, so those calls must come in matching pairs.
    /// </summary>
    private int roadmux;

    /// <summary>
    /// Goal value, in meters for missionType 2 and in seconds for missionType 3.
    /// </summary>
    private int misresult;
    private int missionType;

    /// <summary>
    /// Runs after Awake; SetChoosenCraft calls CraftProperties, which replaces roadmux and airspeed
    /// again.
    /// </summary>
    private void Start()
    {
        roadmux= 64;
        airspeed = 520f;
        SetChoosenCraft();
    }

    private void Awake()
    {
       Application.targetFrameRate =60;
        gamestate = -1;
        pausesecond=0;
    }

    private void SetChoosenCraft()
    {
        // crfselid picks the Resources prefab crafts/planeN; if no prefab matches, Load returns
        // null and Instantiate throws.
        craftid=PlayerPrefs.GetInt("crfselid");
        GameObject prefab = (GameObject)Resources.Load("crafts/plane" + craftid);
       GameObject pl=(GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // Parented at local zero with zero rotation so the craft moves and turns with this rig; it
        // is renamed "plane" because later calls find it by the path plane/craft.
        pl.transform.parent=this.transform;
        pl.transform.localPosition=Vector3.zero;
        pl.transform.eulerAngles =Vector3.zero;
        pl.transform.name="plane";

        Camera.main.SendMessage("SendAirCraft");

        CraftProperties();

    }

    private void CraftProperties()
    {
        //cp2
        int speedlevel=PlayerPrefs.GetInt("cp2"+craftid);
        roadmux=64;
        // Example: speed level 3 on craft 4 gives 64 + 6 + 8 = 78 per step.
        roadmux +=(speedlevel*2)+ (craftid*2);
        int misid=PlayerPrefs.GetInt("missionid");
        // Mission ids below 3 start at 520 with a cap of 640, ids 3 to 11 at 540 with a cap of
        // 720, and all higher ids at 600 with a cap of 840.
        if(misid<3)
        {
            airspeed = 520f;
            airlimit = 640f;
        }
        else if(misid<12)
        { 
            airspeed = 540f;
            airlimit = 720f;
        }
        else
        { 
            airspeed = 600f;
            airlimit = 840f;
        }
    }


    public void SetGoState()
    { 
        // curresecond starts at 0, so the first call counts all the time before takeoff as paused:
        // going at 3 s makes pausesecond 3 and the time goal starts from 0.
        pausesecond +=(int)Mathf.Round(Time.timeSinceLevelLoad)-curresecond;
        second=(int)Mathf.Round(Time.timeSinceLevelLoad);
        gamestate=0;
        biplane.Play();// Start engine sound here.
    }


    

    private void Update()
    {
        if(gamestate==0)
        {
            // MoveTowards stops exactly on follow and never overshoots it; at 520 units per second
            // and 60 fps each step is about 8.7 units.
            transform.position=Vector3.MoveTowards(transform.position,follow,Time.deltaTime*airspeed);
            float ds=Vector3.Distance(transform.position,follow);
            // FollowPoint goes out on every frame the rig stays within 16 units, until PointPlace
            // moves follow away.
            if(ds<16f)
            {
            walley.SendMessage("FollowPoint");
            }
            // One-shot trigger: StoneFollow arms it, and the first frame within 960 units of
            // sfollow sends FallStone and disarms it.
            if(stonerain==1)
            {
                float dsl=Vector3.Distance(transform.position,sfollow);
                if(dsl<960f)
                {
                walley.SendMessage("FallStone");
                    stonerain=0;
                }
            }
            writime++;
            // At 60 fps this gives 12 meter steps per second, so roadmux 78 adds 936 per second.
            if(writime>4)
            {
                meter+=roadmux;
                {   
                    if(missionType==2)
                    {
                        roads[0].text=meter+" / "+misresult;
                        roads[1].text=meter+" / "+misresult;

                    }
                    else
                    {
                    roads[0].text=string.Empty+meter;
                    roads[1].text=string.Empty+meter;
                    }
                }
                writime=0;
                // SetShibox goes out first so the craft ignores triggers, and MissionCompleted
                // switches to state 9 so this check does not run again.
                if(missionType==2)
                {
                    mission=meter;
                    if(meter>=misresult)
                    {
                        Transform craft=transform.Find("plane").transform.Find("craft");
                        craft.SendMessage("SetShibox");
                        MissionCompleted();
                    }
                }
                else if(missionType==3)
                {
                    // Flying time only: a level time of 100 s with 18 paused seconds gives 82.
                    second=(int)Mathf.Round(Time.timeSinceLevelLoad)-pausesecond;
                    mission=second;
                    if(second>=misresult)
                    {
                        Transform craft=transform.Find("plane").transform.Find("craft");
                        craft.SendMessage("SetShibox");
                        MissionCompleted();
                    }
                      // The text is written after the goal check, so the final value still shows.
                      timatack[0].text=second+" / "+misresult;
                    timatack[1].text=second+" / "+misresult;
                }
            }
            // Every 256th frame below the cap adds 10, so going from 520 to 640 takes 12 steps, or
            // 3072 frames, about 51 s at 60 fps.
            if(airspeed<airlimit)            
            {
                timespeed++;
                if(timespeed %256==0)
                {
                    airspeed+=10f;
                }
            }
        }
        else if(gamestate==9) //Mission completed.
        {
            // After the goal the rig coasts at a fixed 256 units per second and asks for the next
            // point from 128 units away.
            transform.position=Vector3.MoveTowards(transform.position,follow,Time.deltaTime*256);
            float ds=Vector3.Distance(transform.position,follow);
            if(ds<128f)
            {
            walley.SendMessage("FollowPoint");
            }
            // Two whole seconds later the state becomes 10, which has no branch, so the rig stops.
            if((time)<(Mathf.Round(Time.timeSinceLevelLoad)))
            {
                gamestate=10;
            }
        }

        if(isRotate)
        {
            // The yaw is folded into the -180 to 180 range, and the craft turns left until it
            // reaches -60 degrees.
            int rotround=(int)Mathf.Abs(transform.localEulerAngles.y);
            if(rotround>180)
            {
                rotround-=360;
            }
            if(rotround>-60)
            {
            transform.Rotate(Vector3.down* Time.deltaTime*128);
            }
            
        }

        // Once the crash deadline passes, the next block moves state 2 on to 3 in the same frame,
        // so SetFinalCanvas is sent only once.
        if(gamestate==1&&(time)<(Mathf.Round(Time.timeSinceLevelLoad)))
        {
            gamestate=2;
        }
        if(gamestate==2 )
        {
            gamestate=3;
            Camera.main.SendMessage("SetFinalCanvas");
        }
    }

    private void AirCrExpoo(Vector3 pos)
    {
        // Sent by the craft when its hit count runs out; the explosion copy spawns at the craft
        // child's position and is removed after 6 seconds.
        gamestate=1;
        time=(int)Mathf.Round(Time.timeSinceLevelLoad)+2;
        Transform craft=transform.Find("plane").transform.Find("craft");
        Detonator detonator=expoo.GetComponent<Detonator>();
        float sze=detonator.size;
        float sa=sze/3;
        GameObject detob=(GameObject)Instantiate(expoo,craft.position,Quaternion.identity);
        detonator =detob.GetComponent<Detonator>();
        detonator.detail=1f;
        Destroy(detob,6f);
        craft.Find("collector").SendMessage("SetStatistics",meter);
        // The shot loop is swapped for the shot end sound only while it is playing, so a crash
        // without firing plays no end sound.
        if(shotgun.isPlaying)
        {
           shotgun.Stop();
           shotfin.Play();
        }
        biplane.Stop();
        // Marks the crash time so Watched can later count the time since the crash as paused.
        curresecond=(int)Mathf.Round(Time.timeSinceLevelLoad);
  }

   

    public void PointPlace(Vector3 point)
    {
        follow=point;
    }

    public void VirageRotate(Vector3 point)
    {
        rfollow=point;
        isRotate=true;
    }

    /// <summary>
    /// Sets an absolute world yaw in 45° steps: Rotate3 gives 135° and Rotate7 gives 315°.
    /// </summary>
    private void SetYaw(int n)
    {
        transform.eulerAngles=new Vector3(0f,n*45f,0f);
    }

    public void Rotate0() { SetYaw(0); }
    public void Rotate1() { SetYaw(1); }
    public void Rotate2() { SetYaw(2); }
    public void Rotate3() { SetYaw(3); }
    public void Rotate4() { SetYaw(4); }
    public void Rotate5() { SetYaw(5); }
    public void Rotate6() { SetYaw(6); }
    public void Rotate7() { SetYaw(7); }

    public void StoneFollow(Vector3 point)
    {
        sfollow=point;
        stonerain=1;
    }

    public void NonRotate()
    {
        isRotate=false;
    }

    public void PauseWorked()
    {
        // State -1 freezes Update, and [mission, misresult] hands the current progress and goal to
        // the collector.
        gamestate=-1;
        curresecond=(int)Mathf.Round(Time.timeSinceLevelLoad);
        int[] progress=new int[2] {mission,misresult};
        transform.Find("plane").transform.Find("craft").transform.Find("collector").SendMessage("SendPauseParams",progress);
        biplane.Stop();
    }

    public void PauseFinished()
    {
          // Example: a pause at 40 s and a resume at 55 s add 15 to pausesecond.
          pausesecond +=(int)Mathf.Round(Time.timeSinceLevelLoad)-curresecond;
        gamestate=0;
        biplane.Play();
    }

    public void GetDx2()
    {
        roadmux *=2;
    }

    public void NotDx2()
    {
        roadmux/=2;
    }

    public void GetNitro()
    {
        roadmux*=4;
        // Saves the current speed and adds a tenth, so 600 becomes 660 while roadmux is multiplied
        // by four.
        nitrospeed=airspeed;
        airspeed +=airspeed/10;
    }

    public void NotNitro()
    {
        // Restores the saved speed, then also ends the shield on the craft and sends SetNonFow to
        // the camera.
        airspeed=nitrospeed;
        roadmux/=4;
        Camera.main.SendMessage("SetNonFow");
        transform.Find("plane").transform.Find("craft").SendMessage("NotShibox");
    }

    public void MissionCompleted()
    {
        // Sets the two-second coast deadline read by the state 9 branch.
        gamestate=9;
        time=(int)Mathf.Round(Time.timeSinceLevelLoad)+2;
         Transform craft=transform.Find("plane").transform.Find("craft");
        

        craft.Find("collector").SendMessage("Successfulled",meter);
        if(shotgun.isPlaying)
        {
           shotgun.Stop();
           shotfin.Play();
        }
        biplane.Stop();

    }

    /// <summary>
    /// Makes the meter a distance goal shown as "meter / goal".
    /// </summary>
    public void SetMeterType(int res)
    {
        misresult=res;
        missionType=2;
    }

    /// <summary>
    /// Shows the time panel and makes the goal a number of flying seconds.
    /// </summary>
    public void SetTimeType(int res)
    {
        timeack.gameObject.SetActive(true);
        misresult=res;
        missionType=3;

    }

    public void SetSlowly()
    {
        // State -8 has no branch in Update, so the rig stops moving until SetFaster.
        gamestate=-8;
    }

    public void SetFaster()
    {
        // Resumes flight directly, without adding any paused seconds.
        gamestate=0;
    }

    public void ShotSfx()
    {
        if(!shotgun.isPlaying)
        {
        shotgun.Play();
        }
    }

    public void ShotFinSfx()
    {
        if(shotgun.isPlaying)
        {
           shotgun.Stop();
           shotfin.Play();
        }
    }

    public void Watched()
    {
        // Counts the time since the crash or the last pause as paused, resets the marker and
        // clears other objects through walley; gamestate is left as it is.
        pausesecond +=(int)Mathf.Round(Time.timeSinceLevelLoad)-curresecond;
        curresecond=(int)Mathf.Round(Time.timeSinceLevelLoad);
        second=(int)Mathf.Round(Time.timeSinceLevelLoad);
        walley.SendMessage("DeactiveOther");
    }

    public void OtherObje(Transform other)
    {
        walley.SendMessage("OtherObje",other);
    }

    public void ActiveCraft()
    {
        // Shows the plane again and lets the craft restore its collider and one hit.
        transform.Find("plane").gameObject.SetActive(true);
        transform.Find("plane").transform.Find("craft").gameObject.SendMessage("AddWatched");
    }
}
