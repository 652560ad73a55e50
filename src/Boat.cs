/*
 * Drives one racing boat, the player's or a computer one, from four direction flags. For the
 * player, InputManager events subscribed in OnEnable set and clear those flags. Update turns the
 * flags into engine pitch changes and FixedUpdate turns them into physics forces and yaw; both do
 * so only while LevelData's state is Game and the game is not paused. Checkpoint triggers call
 * NextCheckPoint, which keeps current_waypoint and current_lap in step with LevelData.way and
 * reports the finish to LevelControl, after which the arrived flag blocks further steering.
 * GetDistance and ReturnToTrack both work from the same current_waypoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boat : MonoBehaviour
{

    /// <summary>
    /// Forward thrust in FixedUpdate is added only while the velocity magnitude is below this, and
    /// the reverse force is this value times 10. LevelData.Awake overwrites it for the player's
    /// boat from GameManager.boats_speeds.
    /// </summary>
    public float max_speed = 15;
    /// <summary>
    /// Acceleration added per physics step when going forward or under a speed bonus. It uses
    /// ForceMode.Acceleration, so the Rigidbody mass does not change its effect.
    /// </summary>
    public float accelerate = 20;
    /// <summary>
    /// Yaw rate in degrees per second: each physics step turns by Time.deltaTime times this, e.g.
    /// 50 with a 0.02 s step gives 1 degree.
    /// </summary>
    public float rot_speed = 50;

    Rigidbody rb;
    Transform tr;

    /// <summary>
    /// Points around the hull whose x/z positions GetDistance measures against the current
    /// checkpoint line; the smallest distance is returned.
    /// </summary>
    public Transform[] outer_points;

    /// <summary>
    /// The checkpoint the boat must cross next, an element of LevelData.way; Start resets it to the
    /// first one.
    /// </summary>
    public CheckPoint current_waypoint;
    /// <summary>
    /// Starts at 0 and rises each time the boat crosses way[0] while it is the expected checkpoint,
    /// so the first crossing of the start line makes it 1 and the race ends once it exceeds
    /// max_laps.
    /// </summary>
    [HideInInspector]
    public int current_lap;
    /// <summary>
    /// When true, the boat is steered through InputManager events; when false, its AI component is
    /// switched off at the finish.
    /// </summary>
    public bool is_player;

    public LevelData.BoatsColors clr;
    
    /// <summary>
    /// Set by TakeSpeedBonus. While Time.time is before bonus_timer, FixedUpdate adds a second
    /// forward acceleration that is not capped by max_speed.
    /// </summary>
    bool speed_bonus;
    float bonus_timer;

    /// <summary>
    /// Set once this boat finishes; it makes NextCheckPoint and the Move methods return without
    /// changing anything.
    /// </summary>
    bool arrived;

    /// <summary>
    /// clips and sounds_names are parallel lists: PlaySound finds a name's index in sounds_names
    /// and plays the clip at that same index, so both must stay in the same order.
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>();
    public List<string> sounds_names = new List<string>();

    /// <summary>
    /// Engine source whose pitch follows the throttle; its mute follows GameManager.snd every
    /// frame.
    /// </summary>
    public AudioSource engine;
    float engine_volume = 1;

    /// <summary>
    /// The AudioSource on the boat itself, used for one-shot effects such as hits and bonuses.
    /// </summary>
    AudioSource sounds;

    /// <summary>
    /// _up starts true, so the boat accelerates from the start signal without any input. The Move
    /// methods keep left/right and up/down mutually exclusive.
    /// </summary>
    public bool _up = true;
    public bool _left, _right, _down;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        tr = transform;
        // Every boat begins aiming at the first checkpoint of the course, replacing any value set
        // in the Inspector.
        current_waypoint = LevelData.Instance.way[0];

        sounds = GetComponent<AudioSource>();
        engine_volume = engine.volume;
    }

    // Update is called once per frame
    void Update()
    {

        // Mute is applied before the state checks, so it also follows the sound switch during the
        // countdown, in pause and after the finish.
        if (GameManager.Instance.snd)
        {
            engine.mute = false;
        }
        else
        {
            engine.mute = true;
        }

        if (LevelData.Instance.state != LevelData.LevelState.Game)
        {
            return;
        }

        if (GameManager.Instance.pause)
        {
            return;
        }

        if (_up)
        {
            AccelerateEngine();
        }

        if (_down)
        {
            AccelerateEngine();
        }
        // With no throttle held, pitch falls back toward 1.
        if (!_up && !_down)
        {
            DecelerateEngine();
        }       
    }

    private void FixedUpdate()
    {

        if (LevelData.Instance.state != LevelData.LevelState.Game)
        {
            return;
        }

        if (GameManager.Instance.pause)
        {
            return;
        }

        // The cap compares the full velocity magnitude, so sideways and vertical speed also count
        // toward max_speed.
        if (_up)
        {
            if (rb.velocity.magnitude < max_speed)
            {
                rb.AddRelativeForce(Vector3.forward * accelerate, ForceMode.Acceleration);
            }
        }
        if (_down)
        {
            // Reverse uses a plain force (ForceMode.Force), so its effect scales with mass, unlike
            // forward acceleration.
            rb.AddRelativeForce(Vector3.back * max_speed * 10);
        }
        if (_left)
        {
            // While reversing, the turn direction is flipped: left adds yaw here, while going
            // forward it subtracts yaw.
            if (_down)
            {
                tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y + Time.deltaTime * rot_speed, tr.localEulerAngles.z);
            }
            else
            {
                tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y - Time.deltaTime * rot_speed, tr.localEulerAngles.z);
            }
        }
        if (_right)
        {
            if (_down)
            {
                tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y - Time.deltaTime * rot_speed, tr.localEulerAngles.z);
            }
            else
            {
                tr.localEulerAngles = new Vector3(tr.localEulerAngles.x, tr.localEulerAngles.y + Time.deltaTime * rot_speed, tr.localEulerAngles.z);
            }
        }
        // Checked every physics step; the first step after bonus_timer clears the flag, so a bonus
        // from TakeSpeedBonus lasts about one second.
        if (speed_bonus)
        {
            if (Time.time > bonus_timer)
            {
                speed_bonus = false; 
            }
            else
            {
                rb.AddRelativeForce(Vector3.forward * accelerate, ForceMode.Acceleration);
            }
        }
    }

    /// <summary>
    /// Returns the smallest horizontal distance from any outer point to the infinite line through
    /// the current checkpoint's two points, ignoring height. It starts from 1000, so with no outer
    /// points, or all of them farther away, it returns 1000.
    /// </summary>
    public float GetDistance()
    {
        float min_dist = 1000;
        for (int i = 0; i < outer_points.Length; i++)
        {

            Vector2[] line = new Vector2[2] { new Vector2(current_waypoint.points[0].position.x, current_waypoint.points[0].position.z), new Vector2(current_waypoint.points[1].position.x, current_waypoint.points[1].position.z) };
            float distance = FindPerpendicularDistance(new Vector2(outer_points[i].position.x, outer_points[i].position.z), line);
            if (distance < min_dist)
            {
                min_dist = distance;
            }
        }
        return min_dist;
    }

    /// <summary>
    /// Distance from a point P to the line through A=line[0] and B=line[1]: the absolute 2D cross
    /// product of (B−A) and (A−P) divided by |B−A|. For A=(0,0), B=(10,0), P=(3,4): |10·(0−4) −
    /// (0−3)·0| / 10 = 4.
    /// </summary>
    float FindPerpendicularDistance(Vector2 point, Vector2[] line)
    {
        return Mathf.Abs((line[1].x - line[0].x) * (line[0].y - point.y) - (line[0].x - point.x) * (line[1].y - line[0].y)) / Vector2.Distance(line[0], line[1]);
    }

    /// <summary>
    /// Stops the boat and puts it at the midpoint between its target checkpoint and the one before
    /// it in LevelData.way, wrapping from index 0 to the last entry. With 5 checkpoints and target
    /// way[0], it lands halfway between way[0] and way[4]. Rotation is left as it was.
    /// </summary>
    public void ReturnToTrack()
    {
        int index = LevelData.Instance.way.IndexOf(current_waypoint);
        int forward_cp = index - 1;
        if (forward_cp < 0)
        {
            forward_cp = LevelData.Instance.way.Count - 1;
        }
        Vector3 point = (LevelData.Instance.way[index].transform.position + LevelData.Instance.way[forward_cp].transform.position) / 2;

        rb.velocity = Vector3.zero;
        tr.position = point;
    }

    public void ReduceSpeed()
    {
        // Keeps 80% of the velocity on each call, e.g. a speed of 10 becomes 8.
        rb.velocity = new Vector3(rb.velocity.x * 0.8f, rb.velocity.y * 0.8f, rb.velocity.z * 0.8f);
    }

    /// <summary>
    /// Ignores colliders tagged Water and goes through the contacts in order. A normal exactly
    /// perpendicular to the boat's right axis adds one unit of forward velocity and stops. A
    /// collider tagged Tramplin adds an upward velocity of 2 and stops. Anything else calls
    /// ReduceSpeed once per contact and plays the hit sound only if no one-shot is already playing.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        for (int i = 0; i < collision.contacts.Length; i++)
        {
            ContactPoint contact = collision.contacts[i];

            if (collision.collider.tag != "Water")
            {
                float f = Vector3.Dot(contact.normal, tr.right);
                if (f == 0)
                {
                    rb.AddForce(tr.forward, ForceMode.VelocityChange);
                    return;
                }
                else
                {
                    if (collision.collider.CompareTag("Tramplin"))
                    {
                        rb.AddForce(tr.up * 2, ForceMode.VelocityChange);
                        return;
                    }
                    else
                    {
                        ReduceSpeed();
                        if (!sounds.isPlaying)
                        {
                            PlaySound("hit");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances only when the crossed checkpoint is the expected one; crossing any other checkpoint
    /// changes nothing. Crossing way[0] counts a lap and moves on to way[1], crossing the last
    /// entry wraps back to way[0], and any other crossing moves one step forward.
    /// </summary>
    public void NextCheckPoint(CheckPoint chk_point)
    {

        if (arrived)
        {
            return;
        }

        int prev = LevelData.Instance.way.IndexOf(current_waypoint);
        int curr = LevelData.Instance.way.IndexOf(chk_point);

        if (prev == curr)
        {
            if (prev == 0)
            {
                current_lap++;
                prev++;

                // With max_laps 3, the fourth counted crossing of way[0] (current_lap 4) finishes
                // the race for this boat. The AI is switched off, LevelControl ranks the boat and
                // all control flags are cleared; current_waypoint stays at way[0].
                if (current_lap > LevelData.Instance.max_laps)
                {
                    if (!is_player)
                    {
                        GetComponent<AI>().enabled = false;
                    }
                    LevelControl.Instance.BoatArrive(this);
                    arrived = true;

                    UnUp();
                    UnDown();
                    UnLeft();
                    UnRight();
                    return;
                }
                else
                {
                    if (is_player)
                    {
                        // Only the player's lap count is drawn on the HUD.
                        LevelGUI.Instance.RedrawLaps(current_lap);
                    }
                }
            }
            else if (prev == LevelData.Instance.way.Count - 1)
            {
                prev = 0;
            }
            else
            {
                prev++;
            }
            current_waypoint = LevelData.Instance.way[prev];
        }
    }

    /// <summary>
    /// Each pickup restarts the one-second window rather than adding to what remains.
    /// </summary>
    public void TakeSpeedBonus()
    {
        speed_bonus = true;
        bonus_timer = Time.time + 1;
        PlaySound("bonus");
    }

    /// <summary>
    /// Raises pitch by 0.01 per call up to 1.3. Under a speed bonus a second 0.01 step lets it
    /// climb to about 1.5, and once the bonus ends the next call clamps it back to 1.3. It runs
    /// once per Update, so the rate of rise follows the frame rate.
    /// </summary>
    void AccelerateEngine()
    {
        if (engine.pitch < 1.3f)
        {
            engine.pitch += 0.01f;
        }
        if (speed_bonus)
        {
            if (engine.pitch < 1.5f)
            {
                engine.pitch += 0.01f;
            }
        }
        else
        {
            if (engine.pitch > 1.3f)
            {
                engine.pitch = 1.3f;
            }
        }
    }

    /// <summary>
    /// Drops pitch by 0.05 per call while it is above 1, so it can settle slightly below 1, e.g.
    /// 1.02 becomes 0.97.
    /// </summary>
    void DecelerateEngine()
    {
        if (engine.pitch > 1)
        {
            engine.pitch -= 0.05f;
        }
    }

    /// <summary>
    /// Does nothing while sound is off in GameManager; otherwise the name is resolved through the
    /// parallel lists.
    /// </summary>
    public void PlaySound(string snd_name)
    {
        if (!GameManager.Instance.snd)
        {
            return;
        }
        sounds.PlayOneShot(clips[sounds_names.IndexOf(snd_name)]);
    }

    /// <summary>
    /// Each Move method sets one flag and clears its opposite, so a new direction replaces the old
    /// one. The Un methods only clear their flag and still work after the boat has arrived.
    /// </summary>
    public void MoveLeft()
    {
        if (arrived)
        {
            return;
        }
        _left = true;
        _right = false;
    }
    public void UnLeft()
    {
        _left = false;
    }

    public void MoveRight()
    {
        if (arrived)
        {
            return;
        }
        _right = true;
        _left = false;
    }
    public void UnRight()
    {
        _right = false;
    }

    public void MoveUp()
    {
        if (arrived)
        {
            return;
        }
        _up = true;
        _down = false;
    }
    public void UnUp()
    {
        _up = false;
    }

    public void MoveDown()
    {
        if (arrived)
        {
            return;
        }
        _down = true;
        _up = false;
    }
    public void UnDown()
    {
        _down = false;
    }

    /// <summary>
    /// Only the player's boat subscribes. InputManager outlives scene loads, so OnDisable removes
    /// the same eight handlers to stop a disabled or destroyed boat from receiving input.
    /// </summary>
    void OnEnable()
    {
        if (!is_player)
        {
            return;
        }

        InputManager.Instance.MoveLeftPressedEvent += MoveLeft;
        InputManager.Instance.MoveLeftReleasedEvent += UnLeft;

        InputManager.Instance.MoveRightPressedEvent += MoveRight;
        InputManager.Instance.MoveRightReleasedEvent += UnRight;

        InputManager.Instance.MoveUpPressedEvent += MoveUp;
        InputManager.Instance.MoveUpReleasedEvent += UnUp;

        InputManager.Instance.MoveDownPressedEvent += MoveDown;
        InputManager.Instance.MoveDownReleasedEvent += UnDown;
    }

    void OnDisable()
    {
        if (!is_player)
        {
            return;
        }
        InputManager.Instance.MoveLeftPressedEvent -= MoveLeft;
        InputManager.Instance.MoveLeftReleasedEvent -= UnLeft;

        InputManager.Instance.MoveRightPressedEvent -= MoveRight;
        InputManager.Instance.MoveRightReleasedEvent -= UnRight;

        InputManager.Instance.MoveUpPressedEvent -= MoveUp;
        InputManager.Instance.MoveUpReleasedEvent -= UnUp;

        InputManager.Instance.MoveDownPressedEvent -= MoveDown;
        InputManager.Instance.MoveDownReleasedEvent -= UnDown;
    }
}
