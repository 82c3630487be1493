// The start does the engine's part: it builds the scenes and runs a frame for each line of input.
using System.Reflection;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Name of the last loaded scene, printed after every frame.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Every object of the current scene, in creation order; Find and Send walk it in this order,
    /// and Load empties it.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();

    public static void Main()
    {
        Load("splash");
        string line;
        // Each input line lists the key names held during that frame, separated by spaces; the
        // loop ends on Application.Quit or at the end of input.
        while (!Application.quitAsked && (line = Console.ReadLine()) != null)
        {
            Frame(line);
            Console.WriteLine(scene + " " + GUI.label);
            foreach (var player in Find<Player>())
            {
                Console.WriteLine("  {0} {1} camera on: {2} {3} sound: {4}", player.tag, player.transform.position,
                    player.mCamera.enabled, player.mCamera.transform.position, player.audio.played);
            }
        }
    }

    public static void Load(string name)
    {
        scene = name;
        objects.Clear();
        // Cleared so that a level request that led to this load does not make Frame load it again
        // on every later frame.
        Application.levelAsked = null;
        GUI.label = null;
        // Any name other than "splash" builds the race scene with a Finish and two balls.
        if (name == "splash")
        {
            New<splash>();
        }
        else
        {
            var finish = New<Finish>();
            finish.mPlayer1 = Ball("Player1", -2, KeyCode.A, KeyCode.W, KeyCode.D, KeyCode.S);
            finish.mPlayer2 = Ball("Player2", 2, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow);
        }
        Send("Start");
    }

    public static void Frame(string keys)
    {
        Input.heldBefore = Input.held;
        // heldBefore keeps the previous frame's list so GetKeyDown reports only newly pressed
        // keys; an unknown key name makes Enum.Parse throw.
        Input.held = keys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToList();
        Send("Update");
        var players = Find<Player>();
        foreach (var player in players)
        {
            var before = player.transform.position;
            var velocity = player.rigidbody.velocity;
            // A ball with |x| ≤ 5 and y ≥ 0.5 is on the track and has its vertical speed zeroed;
            // otherwise gravity lowers it by 9.81 × deltaTime, about 0.16 per frame at timeScale
            // 1.
            velocity.y = Math.Abs(before.x) <= 5 && before.y >= 0.5f ? 0 : velocity.y - 9.81f * Time.deltaTime;
            player.rigidbody.velocity = velocity;
            player.rigidbody.angularVelocity = new Vector3(velocity.z, 0, -velocity.x) * 2;
            player.transform.position = before + velocity * Time.deltaTime;
            // Fires only on the frame a ball crosses z = 50 moving forward, passing that ball's
            // Collider.
            if (before.z < 50 && player.transform.position.z >= 50)
            {
                Send("OnTriggerEnter", player.gameObject.GetComponent<Collider>());
            }
        }
        // Needs exactly two balls whose centres are under 1 apart; every behaviour then gets an
        // empty Collision.
        if (players.Length == 2 && (players[0].transform.position - players[1].transform.position).magnitude < 1)
        {
            Send("OnCollisionEnter", new Collision());
        }
        Send("LateUpdate");
        Send("OnGUI");
        // A level requested during this frame loads only after all messages, so the new scene's
        // first Update comes in the next frame.
        if (Application.levelAsked != null)
        {
            Load(Application.levelAsked);
        }
    }

    public static T[] Find<T>()
    {
        return objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    private static void Send(string message, params object[] args)
    {
        foreach (var behaviour in Find<MonoBehaviour>())
        {
            // Methods are found by name, private ones included; behaviours without the method are
            // skipped.
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, args);
        }
    }

    private static T New<T>() where T : Component, new()
    {
        var gameObject = new GameObject();
        objects.Add(gameObject);
        // The new object holds a Transform, from the GameObject constructor, and one T.
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Builds a ball and a separate camera object that starts 2 above and 3 behind it and follows
    /// it as target.
    /// </summary>
    private static Player Ball(string tag, float x, KeyCode left, KeyCode up, KeyCode right, KeyCode down)
    {
        var player = New<Player>();
        player.gameObject.tag = tag;
        player.transform.position = new Vector3(x, 0.5f, 0);
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<AudioSource>();
        player.gameObject.AddComponent<Collider>();
        player.mLeft = left;
        player.mUp = up;
        player.mRight = right;
        player.mDown = down;
        var camera = New<CameraScript>();
        camera.target = player;
        camera.transform.position = new Vector3(x, 2.5f, -3);
        player.mCamera = camera.gameObject.AddComponent<Camera>();
        return player;
    }
}
