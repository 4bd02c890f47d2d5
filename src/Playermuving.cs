/*
 * Drives a player on a 0.12-unit grid. MuvingPlayer turns a direction code (from arrow keys in
 * InputEditor or from UI) into a facing and a Stylemuve value, and Update turns that into
 * Rigidbody velocity on the x/z plane. When the player is not moving, Update eases the player onto
 * the nearest grid cell. GetBullet fires within a cap that depends on _star, and OnTriggerStay
 * collects tagged items. Die, GettranformWendie and DelayAnimationNotDie form the death, respawn
 * and invulnerability cycle. The flags ismoving, die, _ismuving and GunPlayer.__stayemty decide
 * whether Update moves the body at all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Playermuving : MonoBehaviour {

    /// <summary>
    /// Update maps each value to a velocity along world x or z, and emtynull maps to zero velocity.
    /// </summary>
    public enum Stylemuving
    {
        up,
        down,
        left,
        right,
        emtynull
    }
    /// <summary>
    /// With vew2d, codes set an absolute facing; with view3d, the body turns relative to its
    /// current yaw and the direction is then read back from that yaw. Start selects vew2d.
    /// </summary>
    public enum Styleview
    {
        vew2d,
        view3d
    }

    public GameObject sungfect;
       public GameObject px;
    public Styleview getview ;

    /// <summary>
    /// Current travel direction. MuvingPlayer writes it and Update reads it each frame while
    /// ismoving is true.
    /// </summary>
    Stylemuving Stylemuve;
    public GameObject _bullet;
    public float _speed = 10;

    float _vector2x = 0.12f;
    float _vector2y = 0.12f;
    float _distincheck = 0.24f;
    float _speedjump = 0.2f;

    GameObject Gun;

    /// <summary>
    /// Seconds since the last shot. Update adds deltaTime to it, and GetBullet compares it with 0.5
    /// or 0.2 and resets it to zero after firing.
    /// </summary>
    float _timedelayshoot;
    bool _getshoot;

    public GameObject _brick;


    /// <summary>
    /// Set in Awake, so other scripts can reach the player from their Start onward; if several
    /// players exist, the last Awake wins.
    /// </summary>
    public static Playermuving Instance;
    Stylemuving _checkStylemuve;

    bool ischeck = true;
    /// <summary>
    /// Update applies directional velocity only while this is true; otherwise it zeroes velocity
    /// and snaps to the grid.
    /// </summary>
    bool ismoving = true;
    /// <summary>
    /// In view3d, lets the body turn once per key hold, because MuvingPlayer runs every frame while
    /// a key is held. ExitMuving sets it back to true.
    /// </summary>
    bool isrotay = true;

    float xx = 0.12f;
    float yy = 0.12f;
    float _valuecheck;

    public GameObject _showplayer;

    /// <summary>
    /// Extra lives left. Each death spends one while the count is above zero, and the next death
    /// ends the game.
    /// </summary>
    [HideInInspector]
    public static int _life;

    /// <summary>
    /// True while DelayAnimationNotDie's invulnerable window runs; Die then stops motion but does
    /// not kill.
    /// </summary>
    [HideInInspector]
    public bool _neverdie;

    /// <summary>
    /// Power level. At 3 the fire cap in GetBullet rises from one bullet to two and the delay drops
    /// from 0.5 s to 0.2 s.
    /// </summary>
    [HideInInspector]
    public static int _star;

    public GameObject _muvingtaget;

    GameObject soundmuving;
    Rigidbody rb;

    public GameObject Rotaygun;
    public Transform tagetlockat;


    /// <summary>
    /// Bullets counted against the fire cap in GetBullet; this class clears the list on respawn and
    /// on PlayAgain.
    /// </summary>
    public List<GameObject> _countbulls = new List<GameObject>();

    public GameObject MakeEffctDie;

    float _speedjumpplayer = 0.24f;
    float _timedelay_speedjumpplayer = 0.12f;

    /// <summary>
    /// Set back to 3 by PlayGame and lowered by one for each life spent in GettranformWendie.
    /// </summary>
    public static int GetStarlv = 3;
    float delaytagetmuving;
    /// <summary>
    /// SmoothDamp keeps its running speed in this field by ref, so it must persist between frames.
    /// </summary>
    Vector3 velocity = Vector3.zero;


    public GameObject bullet;
    public GameObject make;

    float _folowx;
    float _folowy;
    float x;
    float y;
    float z;
    /// <summary>
    /// Grid step used by the snapping in Update.
    /// </summary>
    float cell_size = 0.12f;

    /// <summary>
    /// True from Die until the respawn two seconds later; it blocks movement input and shooting.
    /// </summary>
    public bool die;
    /// <summary>
    /// False during the frozen start of DelayAnimationNotDie; it also gates grid snapping in
    /// Update.
    /// </summary>
    public bool _ismuving;

    public float _speedfolow = 10;

    private void Awake()
    {
        Instance = this;
    }


    /// <summary>
    /// Caches the camera's second child as the footstep sound and the Rigidbody. It resets stars
    /// and lives, and leaves ismoving false so the first frames snap rather than drive.
    /// </summary>
    void Start () {
        getview = Styleview.vew2d;
        soundmuving
            =
            Camera.main.gameObject.transform.GetChild(1).gameObject;
        rb = 
            gameObject.GetComponent<Rigidbody>();
         _star = 0;
         _life = 2;
        Stylemuve = Stylemuving.up;
        ismoving = false;
        Gun = transform.Find("play3D").transform.Find("gun").gameObject;
        _timedelayshoot = 0;

        // Child 0 stays hidden until the intro coroutine shows it; GetBullet fires only while
        // child 0 is active.
        transform.GetChild(0).gameObject.SetActive(false);
        xx = transform.position.x;
        yy = transform.position.y;
        die = false;

    }
    /// <summary>
    /// Starts a round with a 1.5 s frozen intro and then 4 s of invulnerability, and faces the body
    /// forward.
    /// </summary>
    public void PlayGame()
    {
        StartCoroutine(DelayAnimationNotDie(4,1.5f));
        transform.Find("play3D").gameObject.transform.eulerAngles
               = new Vector3(0, 0, 0);
        Camfolow.instance.Bostdie = false;
        GetStarlv = 3;
    }
    /// <summary>
    /// newstart is the frozen wait and value is the invulnerable time that follows. For PlayGame's
    /// (4, 1.5), movement returns at 1.5 s and the player can die again at 5.5 s. Child 2 stays
    /// shown across both waits.
    /// </summary>
    IEnumerator DelayAnimationNotDie(float value,float newstart)
    {
        _ismuving = false;

        _showplayer.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(newstart);
        _ismuving = true;
        // Clearing this stops Update from forcing zero velocity.
        GunPlayer.__stayemty = false;
        _showplayer.transform.GetChild(0).gameObject.SetActive(false);
        _neverdie = true;
        transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(value);
        _neverdie = false;
        gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs every frame while an arrow key is held, and also from UI. If the intro is running, the
    /// game is paused (timeScale 0) or the player is dead, it calls ExitMuving instead, so held
    /// input cannot move the player.
    /// </summary>
    public void MuvingPlayer(int _value)
    {
        if (_ismuving &&  Time.timeScale != 0&& !die  )
        {
            if (Soundmanger._pnensound)
            {
                soundmuving.SetActive(true);
            }
          

        // The animator runs only while moving, because ExitMuving disables it; the star integer
        // selects the animation for the current power level.
        gameObject.GetComponent<Animator>().enabled
                = true;
            gameObject.GetComponent<Animator>().SetInteger("star", _star);

            UImanager.Instance.UiMuving(_value);



        switch (getview)
        {
            case Styleview.vew2d:
                ismoving = true;
                // Codes are 1 up, 2 down, 3 left, 4 right; InputEditor and the UI buttons must use
                // the same mapping, and unknown codes keep the previous direction.
                switch (_value)
                {
                    case 1:
                            Stylemuve = Stylemuving.up;
                        transform.Find("play3D").gameObject.transform.eulerAngles
                           = new Vector3(0, 0, 0);
                        break;
                    case 2:
                        Stylemuve = Stylemuving.down;
                        transform.Find("play3D").gameObject.transform.eulerAngles
                            = new Vector3(0, 180, 0);
                        break;
                    case 4:
                        Stylemuve =Stylemuving.right;
                        transform.Find("play3D").gameObject.transform.eulerAngles
                            = new Vector3(0, 90, 0);
                        break;
                    case 3:
                        Stylemuve =Stylemuving.left;
                        transform.Find("play3D").gameObject.transform.eulerAngles
                           = new Vector3(0, -90, 0);
                        break;
                    default:
                        break;
                }
                break;
            // Code 1 keeps the current yaw, 2 adds 180, 3 subtracts 90 and 4 adds 90. Child 3 gets
            // an absolute z angle for each code.
            case Styleview.view3d:
                switch (_value)
                {
                    case 1:
                        ismoving = true;
                        if (isrotay)
                        {
                            // Clearing the flag for code 1 as well means a different code that
                            // arrives before ExitMuving will not turn the body.
                            isrotay = false;
                        }
                        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                        break;
                    case 2:
                        if (isrotay)
                        {
                            transform.Find("play3D").gameObject.transform.eulerAngles
                         = new Vector3(transform.Find("play3D").gameObject.transform.eulerAngles.x,
                         transform.Find("play3D").gameObject.transform.eulerAngles.y + 180,
                         transform.Find("play3D").gameObject.transform.eulerAngles.z);
                            isrotay = false;
                        }
                        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, 180);
                        break;
                    case 3:
                        if (isrotay)
                        {
                            transform.Find("play3D").gameObject.transform.eulerAngles
                         = new Vector3(transform.Find("play3D").gameObject.transform.eulerAngles.x,
                         transform.Find("play3D").gameObject.transform.eulerAngles.y -90,
                         transform.Find("play3D").gameObject.transform.eulerAngles.z);
                            isrotay = false;
                        }
                        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                        break;
                    case 4:
                        if (isrotay)
                        {
                            transform.Find("play3D").gameObject.transform.eulerAngles
                         = new Vector3(transform.Find("play3D").gameObject.transform.eulerAngles.x,
                         transform.Find("play3D").gameObject.transform.eulerAngles.y +90,
                         transform.Find("play3D").gameObject.transform.eulerAngles.z);
                            isrotay = false;
                        }

                        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, -90);
                        break;
                    default:
                        break;
                }
                ischeck = false;

                // The yaw read back from eulerAngles is 0 to 360 and may lie a hair off a whole
                // degree, so it is rounded and 360 folded to 0; 270 is folded to -90 to match the
                // left case.
                int yaw = (int)Mathf.Round(transform.Find("play3D").gameObject.transform.eulerAngles.y) % 360;
                if (yaw == 270)
                {
                    yaw = -90;
                }
              
                // Only 0, 90, 180 and -90 change direction. Starting at yaw 0, code 4 gives 90
                // (right), and code 3 reads back as 270, which is folded to -90 (left). Any other
                // yaw keeps the previous direction.
                switch (yaw)
                {
                    case 0:
                        Stylemuve = Stylemuving.up;
                        break;
                    case 180:
                        Stylemuve = Stylemuving.down;
                        break;
                    case 90:
                        Stylemuve = Stylemuving.right;
                        break;
                    case -90:
                        Stylemuve = Stylemuving.left;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        }else
        {
            ExitMuving();
        }
    }
    /// <summary>
    /// Called on key release, on blocked input and from Die. It saves the last direction, re-arms
    /// isrotay so the next press can turn, sends 0 to the UI as "no direction" and mutes the
    /// footstep sound.
    /// </summary>
    public void ExitMuving()
    {
        ismoving = false;
        ischeck = true;
        isrotay = true;
        gameObject.GetComponent<Animator>().enabled
             = false;
        _checkStylemuve = Stylemuve;
        UImanager.Instance.UiMuving(0);
        soundmuving.SetActive(false);
    }

    /// <summary>
    /// bull true means the fire control is pressed and false means it is released; each state swaps
    /// which of make's two children is shown.
    /// </summary>
    public void GetBullet(bool bull)
    {
        if (Time.timeScale!=0&& !die)
        {
            if (bull)
            {
                make.transform.GetChild(0).gameObject.SetActive(false);
                make.transform.GetChild(1).gameObject.SetActive(true);
                // Shooting needs child 0 to be shown. It is hidden during the intro wait and after
                // game over.
                if (transform.GetChild(0).gameObject.active)
                {
                    if (_star < 3)
                    {
                        // Example: at _star 3 with one bullet listed and 0.3 s since the last
                        // shot, a second bullet spawns. A third is refused until the list holds
                        // fewer than two.
                        if (_countbulls.Count < 1 && _timedelayshoot > 0.5f)
                        {
                              GameObject  shot
                          = Instantiate(bullet, Gun.transform.position, transform.Find("play3D").gameObject.transform.rotation);
                            _countbulls.Add(shot);
                            _timedelayshoot = 0;
                            GameObject effect
                                = Instantiate(sungfect, px.transform.position,
                                transform.Find("play3D").gameObject.transform.rotation);
                            // The muzzle effect is removed after half a second.
                            Destroy(effect, .5f);

                        }
                    }
                    else
                    {
                        if (_countbulls.Count < 2 && _timedelayshoot > 0.2f)
                        {
                            GameObject   shot
                                = Instantiate(bullet, Gun.transform.position,
                                transform.Find("play3D").gameObject.transform.rotation);
                            _countbulls.Add(shot);
                            _timedelayshoot = 0;

                            GameObject effect
                               = Instantiate(sungfect, px.transform.position
                               , transform.Find("play3D").gameObject.transform.rotation);
                            Destroy(effect, .5f);
                        }
                    }
                }
             

   
            }
            else
            {
                make.transform.GetChild(0).gameObject.SetActive(true);
                make.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each frame, Update runs the shot timer, then the body velocity, then the turret turn, then
    /// input. A key read here therefore changes velocity on the next frame.
    /// </summary>
    void Update () {
        _timedelayshoot += Time.deltaTime;

        if (GunPlayer.__stayemty)
        {
            // Vector2.zero converts to a zero Vector3, so all three axes stop.
            rb.velocity = Vector2.zero;

        }else
        if (ismoving)
        {
            switch (Stylemuve)
            {
                case Stylemuving.up:
                    // Every case also sets y velocity to 0, so movement stays on the x/z plane.
                    rb.velocity = new Vector3(0, 0, _speed);
                    break;
                case Stylemuving.down:
                    rb.velocity = new Vector3(0, 0, -_speed);
                    break;
                case Stylemuving.left:
                    rb.velocity = new Vector3(-_speed, 0, 0);
                    break;
                case Stylemuving.right:
                    rb.velocity = new Vector3(_speed, 0, 0);
                    break;
                case Stylemuving.emtynull:
                    rb.velocity = new Vector3(0, 0, 0);
                    break;
                default:
                    break;
            }
        }
        else
        {
            rb.velocity = Vector2.zero;
            delaytagetmuving = _timedelay_speedjumpplayer - .05f;
            // Snapping is skipped exactly at the spawn point. Example: x 0.31 gives 0.31/0.12 ≈
            // 2.58, which rounds to 3, so the target x is 0.36. y is left as it is, and SmoothDamp
            // reaches the target in about 0.1 s.
            if (_ismuving && transform.position != new Vector3(2.281f,0.12f,0))
            {
                z = Mathf.Round(transform.position.z / cell_size) * cell_size;
                x = Mathf.Round(transform.position.x / cell_size) * cell_size;
                y = transform.position.y;
                transform.position
                    = Vector3.SmoothDamp(transform.position, new Vector3(x, y, z), ref velocity, .1f);
            }
        }
    

        // The turret eases toward tagetlockat. The blend factor is 10×deltaTime, about 1/6 of the
        // remaining angle per frame at 60 fps; Slerp clamps it at 1 when frames are slow.
        Quaternion _direction = Quaternion.LookRotation(tagetlockat.transform.position - 
        Rotaygun.transform.position);
        Rotaygun.transform.rotation = Quaternion.Slerp(Rotaygun.transform.rotation,
            _direction, 10 * Time.deltaTime);


        InputEditor();
    }

    /// <summary>
    /// Only one code is sent per frame, with left taking priority over right, then down, then up.
    /// Releasing any arrow calls ExitMuving; an arrow still held resumes movement on the next
    /// frame, and in view3d it turns the body again.
    /// </summary>
    private void InputEditor()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            MuvingPlayer(3);
        }
        else
        if (Input.GetKey(KeyCode.RightArrow))
        {
            MuvingPlayer(4);
        }
        else
        if (Input.GetKey(KeyCode.DownArrow))
        {
            MuvingPlayer(2);
        }
        else
        if (Input.GetKey(KeyCode.UpArrow))
        {
            MuvingPlayer(1);
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) ||
            Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.UpArrow))
        {
            ExitMuving();
        }
    }


    bool candie = true;
    /// <summary>
    /// ExitMuving runs first so even an invulnerable hit stops motion; candie, cleared here, blocks
    /// repeated deaths until GettranformWendie sets it again two seconds later.
    /// </summary>
    public void Die()
    {
        ExitMuving();
        if (!_neverdie)
        {
            if (candie)
            {

                candie = false;
                GameObject effect= Instantiate(MakeEffctDie, transform.position, Quaternion.identity);
                Destroy(effect, 2);

                // These children are hidden for the two seconds before respawn, while die blocks
                // input and shooting.
                transform.Find("nap").gameObject.SetActive(false);
                  transform.Find("play3D").gameObject.SetActive(false);
                transform.Find("sungmay").gameObject.SetActive(false);
                die = true;
                Invoke("GettranformWendie", 2);
            }
        }
    }

    /// <summary>
    /// Restores pose and position, clears shown items and re-arms candie. With lives left it spends
    /// one and reruns the intro with 5 s of invulnerability; otherwise it opens the lost menu and
    /// stops play. Starting from 2 lives, the third death ends the game.
    /// </summary>
    void GettranformWendie()
    {
        transform.Find("play3D").gameObject.transform.eulerAngles
                      = new Vector3(0, 0, 0);
        Showitemmanager.instance.Deleteallitem();
        candie = true;
        die = false;
        transform.Find("nap").gameObject.SetActive(true);

        transform.Find("play3D").gameObject.SetActive(true);
        transform.Find("sungmay").gameObject.SetActive(true);
        // Assigning a Vector2 sets z to 0. This is the same spawn point that Update excludes from
        // snapping.
        transform.position = new Vector2(2.281f, 0.12f);
        transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);

        GunPlayer.__stayemty = false;
        if (_life>0)
        {
            _life--;
            UImanager.Instance.GetTexLife(_life);

            StartCoroutine(DelayAnimationNotDie(5, 1.5f));

            _muvingtaget.transform.position = new Vector2(2.281f, 0.12f);

            transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            GetStarlv--;
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
            UImanager.Instance.LostMenu(false);
            ManaGer._isplay = false;

        }
        // Emptying the list lets the fire cap start fresh after a death.
        _countbulls.Clear();
    }
    /// <summary>
    /// Only shows or hides child 7; invulnerability itself is controlled by _neverdie.
    /// </summary>
    public void GetItemNevedie(bool show)
    {
        gameObject.transform.GetChild(7).gameObject.SetActive(show);
    }

    /// <summary>
    /// Runs each physics step for every overlapping trigger, but acts only when the centres are
    /// within 0.5 units. Destroy takes effect after the current frame, so other.transform is still
    /// usable in ShowGame after it.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (Vector3.Distance(gameObject.transform.position, other.gameObject.transform.position ) < .5f)
        {
            if (other.gameObject.tag == "item_undying")
            {
                PlaysoundItem();
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                if (Soundmanger._pnensound)
                {
                    Camera.main.transform.GetChild(4).gameObject.GetComponent<AudioSource>().Play();

                }
                Showitemmanager.instance.Getitem("bv", 30);
             
                Destroy(other.gameObject);
                Canvatword.Instance.ShowGame(other.transform, 500);
            }

            if (other.gameObject.tag == "item_dieall")
            {
                Showitemmanager.instance.Getitem("bom", 1);
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                PlaysoundItem();
                ManaGer.Instance.Itemdestroiallitem();
                // Subtracts the enemies on screen from the remaining total. Example: with 5 left
                // and 3 on screen, 2 remain and no menu opens; with 3 and 3 the total reaches 0
                // and LostMenu(true) is shown.
                ManaGer._countemty -= ManaGer.Instance._emtyinsceen.Count;
                ManaGer.Instance._emtyinsceen.Clear();
                if (ManaGer.Instance._emtyinsceen.Count==0&& ManaGer._countemty == 0)
                {
                    UImanager.Instance.LostMenu(true);
                }
              
                Destroy(other.gameObject);
                Canvatword.Instance.ShowGame(other.transform, 500);

            }

            if (other.gameObject.tag == "item_Freeze")
            {
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                PlaysoundItem();
                Showitemmanager.instance.Getitem("time", 40);
                Destroy(other.gameObject);
                Canvatword.Instance.ShowGame(other.transform, 500);

            }

            if (other.gameObject.tag == "item_life")
            {
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                PlaysoundItem();

                // Lives have no upper limit here.
                _life++;
                UImanager.Instance.GetTexLife(_life);
                Canvatword.Instance.ShowGame(other.transform, 500);
                Showitemmanager.instance.Getitem("add", .5f);
                Destroy(other.gameObject);
            }


            if (other.gameObject.tag == "item_upmybos")
            {
                Showitemmanager.instance.Getitem("upbost", 60);
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                PlaysoundItem();
                // Stopping and starting by name restarts Delayshowboss from its beginning. The
                // string form is needed because stopping by name only affects coroutines that were
                // started by name.
                ManaGer.Instance.StopCoroutine("Delayshowboss");
                ManaGer.Instance.StartCoroutine("Delayshowboss");
                Destroy(other.gameObject);
                Canvatword.Instance.ShowGame(other.transform, 500);
            }

            if (other.gameObject.tag == "item_star")
            {
                PlaysoundItem();
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                        // Stars stop at 3, but the pickup is still counted and destroyed.
                        if (_star <3)
                        {
                            _star++;
                            StartCoroutine(DelayStarGeAnimation());
                        }
                Showitemmanager.instance.Getitem("star", 1);
                        Destroy(other.gameObject);
                Canvatword.Instance.ShowGame(other.transform, 500);

            }

            if (other.gameObject.tag == "item_gun2")
            {
                Showitemmanager.instance.Getitem("gun", 0);
                ManaGer.Instance.listgameitem.Remove(other.gameObject);
                PlaysoundItem();
                Canvatword.Instance.ShowGame(other.transform, 500);

                    // This item jumps straight to the top power level.
                    _star = 3;
                    StartCoroutine(DelayStarGeAnimation());
               
                    Destroy(other.gameObject);
            }
        }

    }

    private void PlaysoundItem() {
        if (Soundmanger._pnensound)
        {
            Camera.main.transform.GetChild(5).gameObject.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Enables the animator long enough to apply the star value, then disables it after 0.2 s.
    /// </summary>
    public IEnumerator DelayStarGeAnimation()
    {
        this.GetComponent<Animator>().enabled
            = true;
        this.GetComponent<Animator>().SetInteger("star", _star);

        yield return new WaitForSeconds(.2f);
        this.GetComponent<Animator>().enabled
           = false;

    }

    /// <summary>
    /// Keeps stars and lives when UImanager reports saved player data, and otherwise resets them to
    /// 0 and 2. It then resets pose and position and starts the 1.5 s / 5 s intro.
    /// </summary>
    public void PlayAgain()
    {
        if (!UImanager.Instance.getplayerdata)
        {
            _star = 0;
            _life = 2;
        }

        transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        StartCoroutine(DelayStarGeAnimation());
        UImanager.Instance.GetTexLife(_life);
        StartCoroutine(DelayAnimationNotDie(5, 1.5f));
        transform.position = new Vector2(2.281f, 0.12f);
        _muvingtaget.transform.position = new Vector2(2.281f, 0.12f);
        transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);

        _countbulls.Clear();

    }
}
