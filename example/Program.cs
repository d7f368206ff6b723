// Plays the Unity player's part: builds the scene the editor would hold, then runs a frame for each line of standard input.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reassigned by Build on each scene load, so after a restart they point at the new objects.
    /// </summary>
    public static move car;
    public static cameracontroller cam;
    public static List<Wheel> wheels;
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Load();
        // The frame that sets quit still prints, since quit is checked before the next read.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Frame(line));
    }

    public static void Load()
    {
        // Fixed step: a third field of 100 moves the body 1.6 along z per frame.
        Time.deltaTime = 0.016f;
        SceneManager.loaders["lap"] = Build;
        SceneManager.LoadScene("lap");
    }

    static void Build()
    {
        var body = new GameObject();
        body.AddComponent<Rigidbody>();
        car = body.AddComponent<move>();
        // Front wheels come first, so wheels[0] in Frame's report is a steered wheel.
        wheels = new[] { Axel.Front, Axel.Front, Axel.Rear, Axel.Rear }.Select(axel => new Wheel { model = new GameObject(), collider = new GameObject().AddComponent<WheelCollider>(), axel = axel }).ToList();
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        // Non-public fields of move, set by reflection; a renamed field makes GetField return null
        // and SetValue throw.
        typeof(move).GetField("wheels", flags).SetValue(car, wheels);
        typeof(move).GetField("_centerOfMass", flags).SetValue(car, new Vector3(0, -0.5f, 0));
        car.obj = body;
        car.slow = body.AddComponent<AudioSource>();
        car.midrange = body.AddComponent<AudioSource>();
        car.fast = body.AddComponent<AudioSource>();
        (car.bt1 = new GameObject()).SetActive(false);
        (car.bt2 = new GameObject()).SetActive(false);
        car.txt = new GameObject().AddComponent<Text>();
        cam = new GameObject().AddComponent<cameracontroller>();
        cam.target = body.transform;
        cam.vec = new Vector3(0, 3, -8);
        // Sent only after every field is set, car before camera.
        body.SendMessage("Start");
        cam.gameObject.SendMessage("Start");
    }

    /// <summary>
    /// Names of the playing clips, comma-joined in slow, midrange, fast order; empty when none
    /// plays.
    /// </summary>
    public static string Clip() => string.Join(",", new[] { "slow", "midrange", "fast" }.Where(n => ((AudioSource)typeof(move).GetField(n).GetValue(car)).isPlaying));

    /// <summary>
    /// Expects vertical, horizontal and forward speed, then an optional word; fewer than three
    /// fields throws IndexOutOfRangeException.
    /// </summary>
    public static string Frame(string line)
    {
        var w = line.Split();
        var word = w.Length > 3 ? w[3] : "";
        Input.axes["Vertical"] = float.Parse(w[0]);
        Input.axes["Horizontal"] = float.Parse(w[1]);
        Input.keyDown = word == "escape" ? KeyCode.Escape : KeyCode.None;
        var body = car.gameObject;
        body.transform.position += new Vector3(0, 0, float.Parse(w[2]) * Time.deltaTime);
        // Other words, such as finish or wall, tag an object the car hits, before Update runs.
        if (word is not ("" or "escape" or "restart" or "exit"))
            body.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = word } });
        // The camera updates last, after the body has moved and the car has run both updates.
        body.SendMessage("Update");
        body.SendMessage("LateUpdate");
        cam.gameObject.SendMessage("LateUpdate");
        if (word == "restart")
            car.restart();
        if (word == "exit")
            car.exit();
        return $"{car.txt.text} speed:{car.speedPerSec:0} clip:{Clip()} torque:{wheels[0].collider.motorTorque:0} steer:{wheels[0].collider.steerAngle:0.#} menu:{(car.bt1.activeSelf ? "shown" : "hidden")} camera:{cam.transform.position}";
    }
}
