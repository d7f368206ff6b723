/*
 * Drives a car built from wheel colliders using the Horizontal and Vertical input axes, picks one
 * of three engine sounds from a moving average of speed, and shows a timer that counts frames.
 * Update reads the input, measures speed, shows the buttons on Escape, switches the audio and
 * advances the timer. LateUpdate then applies torque and steering from those stored inputs and
 * copies the collider poses onto the wheel models. Touching an object tagged "finish" freezes the
 * timer and shows the same two buttons; restart and exit are public so they can be wired to them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public enum Axel
{
    Front,
    Rear
}

[Serializable]
public struct Wheel
        {
            public GameObject model;
            public WheelCollider collider;
            public Axel axel;
        }

public class move : MonoBehaviour
{
    [SerializeField]
    private Vector3 _centerOfMass;
    [SerializeField]
    private List<Wheel> wheels;

    public float a;

    private float inputX;
    private float inputY;
    public float speedPerSec;

    public Vector3 oldPosition;

    public GameObject obj;
    [SerializeField]
    private float maxAcceleration = 500f;
    [SerializeField]
    private float turnSensitivity = 1f;
    [SerializeField]
    private float maxSteerAngle = 80f;
    private Rigidbody _rb;

    public AudioSource slow;
    public AudioSource midrange;
    public AudioSource fast;
    public AudioSource currentplays;

    public GameObject bt1;
    public GameObject bt2;

    public Text txt;

    int ind;

    public Rigidbody rb;

    /// <summary>
    /// Only slots 0 to 9 are written and averaged, as a ring buffer indexed by ind % 10.
    /// </summary>
    private float[] speeds = new float[30];

    float accum = 0;
    int tickStep = 1;

    int ticks;

    


    void Start()
    {
        _rb   = GetComponent<Rigidbody>();

        _rb.centerOfMass = _centerOfMass;

        // Stopping every source before playing slow means the game starts with one engine sound
        // only.
        slow.Stop();
        midrange.Stop();
        fast.Stop();

        slow.Play();
        
        

        for(int i = 0; i < speeds.Length; i++){
            speeds[i] = 0;
        }


    }

    // Update is called once per frame
    void Update()
    {
        GetInputs();

        //calculating current speed

        speedPerSec = Vector3.Distance(oldPosition, obj.transform.position) / Time.deltaTime;

        //updating the oldPosition
        oldPosition = transform.position;

        //Escape key to activate the pause menu 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bt1.gameObject.SetActive(true);
            bt2.gameObject.SetActive(true);
        }

        // averaging the recent speed samples
        speeds[ind % 10] = speedPerSec;
        ind++;

        // The sum is always divided by 10, so early frames read low while slots are still zero:
        // two frames at 50 give 100 / 10 = 10, which selects the slow sound.
        accum=0;
        for(int i=0;i<10;i++){
            accum+=speeds[i];
        }
        accum/=10;


        // An average of exactly 15 or exactly 80 matches no branch, so whichever sound is already
        // playing keeps playing.
        if(accum<15){
            if(fast.isPlaying){
                fast.Stop();
            }
            if(midrange.isPlaying){
                midrange.Stop();
            }
            if(!slow.isPlaying){
                slow.Play();
            }

        }
        if(accum>15 && accum<80){
            if(fast.isPlaying){
                fast.Stop();
            }
            if(slow.isPlaying){
                slow.Stop();
            }
            if(!midrange.isPlaying){
                midrange.Play();
            }
        }
        // The fast sound also waits until more than 20 frames have been counted.
        if(accum>80 && ticks > 20){
            if(slow.isPlaying){
                slow.Stop();
            }
            if(midrange.isPlaying){
                midrange.Stop();
            }
            if(!fast.isPlaying){
                fast.Play();
            }
        }



        // The timer adds one per rendered frame, not per second, and stops once tickStep is zero.
        ticks+=tickStep;
        txt.text = "time:"+ticks.ToString();

        

    }
    private void OnCollisionEnter(Collision collision){
        if(collision.gameObject.tag == "finish"){
            // A zero step leaves ticks unchanged on later frames, which freezes the displayed
            // time.
            tickStep=0;
            bt1.gameObject.SetActive(true);
            bt2.gameObject.SetActive(true);
        }
    }
    private void LateUpdate()
    {
        // This runs after Update, so torque and steering use the inputs read earlier in the same
        // frame.
        Move();
        Turn();
        AnimateWheels();
    }

    private void GetInputs(){
        inputX = Input.GetAxis("Horizontal");
        inputY = Input.GetAxis("Vertical");
    }

    private void Move(){
        foreach(var wheel in wheels){
            // With full throttle, the default 500 and a 0.02 s frame, this gives 1 × 500 × 5000 ×
            // 0.02 = 50000.
            wheel.collider.motorTorque = inputY * maxAcceleration * 5000 * Time.deltaTime;
        }
    }

    private void Turn(){
        foreach(var wheel in wheels){
            if(wheel.axel == Axel.Front){
                // inputX lies in -1 to 1, so the target angle reaches ±80 with the default
                // fields.
                var _steerAngle = inputX * turnSensitivity * maxSteerAngle;
                // Each frame closes 70% of the gap to the target angle, so steering follows the
                // input quickly but not in a single step.
                wheel.collider.steerAngle = Mathf.Lerp(wheel.collider.steerAngle, _steerAngle , 0.7f);
            }
        }
    }

    private void AnimateWheels(){
        foreach (var wheel in wheels){
            // The wheel meshes have no physics of their own and just mirror the collider
            // transforms.
            wheel.model.transform.position = wheel.collider.transform.position;
            wheel.model.transform.rotation = wheel.collider.transform.rotation;
        }
    }

    public void restart(){
        // Reloading the active scene by name resets the timer, the speed samples and the audio.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void exit(){
        Application.Quit();
    }




}
