/*
 * On each physics step until the player is first found, casts six rays 5 units to the left and
 * right at heights 0, -0.5 and -1 from this object, hitting only playerLayer. The first hit sets
 * show and runs the dialog script once. After that, the "enemy" dialog changes the scene, and the
 * "final" dialog ends Game.LoadingEffect, each once and only while Signal.ACTIONPAUSE is false.
 */
using UnityEngine;

public class objmakedialog : MonoBehaviour
{
    public string dialogname = "";
    public LayerMask playerLayer;
    private bool show = false;
    private bool runover = false;
    private bool change = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // Once show is true the rays stop, so detection and the dialog happen only once.
        if (!show)
        {
            PhysicsCheck();
        }

        if (dialogname == "enemy" && !Signal.ACTIONPAUSE && runover && !change) {
            // The change flag keeps the scene change or effect end from repeating on later physics
            // steps.
            change = true;
            // This needs an object named "Game" that has a Game component.
            GameObject.Find("Game").GetComponent<Game>().ChangeScene();
        }

        if (dialogname == "final" && !Signal.ACTIONPAUSE && show && !change) {
            change = true;
            GameObject.Find("Game").GetComponent<Game>().LoadingEffect.End();
        }
    }

    private RaycastHit2D Raycast(Vector2 offset, Vector2 rayDiraction, float length,LayerMask layer)
    {
        // The offset is added to this object's position, and the ray length is in world units.
        return Physics2D.Raycast((Vector2)transform.position + offset, rayDiraction, length, layer);
    }

    private void PhysicsCheck()
    {
        var raycast1 = Raycast(
            new Vector2(0f, -1f), Vector2.left, 5f,playerLayer);
        var raycast2 = Raycast(
            new Vector2(0f, -1f), Vector2.right, 5f,playerLayer);
        var raycast3 = Raycast(
            new Vector2(0f, -0.5f), Vector2.left, 5f,playerLayer);
        var raycast4 = Raycast(
            new Vector2(0f, -0.5f), Vector2.right, 5f,playerLayer);
        var raycast5 = Raycast(
            new Vector2(0f, 0f), Vector2.left, 5f,playerLayer);
        var raycast6 = Raycast(
            new Vector2(0f, 0f), Vector2.right, 5f,playerLayer);

        // A RaycastHit2D converts to true when its ray hit a collider.
        if (raycast1 || raycast2 || raycast3 || raycast4 || raycast5 || raycast6)
        {
            show = true;

            // With an empty dialogname, show is still set but nothing runs and runover stays
            // false.
            if (dialogname != "") {
                Script.Run("Scripts/" + dialogname);
                runover = true;
            }
        }
    }
}
