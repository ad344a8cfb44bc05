/*
 * Scrolls the camera right and tracks ground height under groundPoint, and maps the mouse to world
 * space. GameManager disables it on game over to stop scrolling.
 */
using UnityEngine;

public class CameraRig : MonoBehaviour {
    private static CameraRig _instance;

    public float scrollSpeed = 5f;
    private new Camera camera;
    private Transform followTarget;
    public Transform groundPoint;
    public LayerMask whatIsGround;
    
    
    public static CameraRig instance {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<CameraRig>();

            return _instance;
        }
    }

    

    private void Awake() {
        camera = GetComponent<Camera>();
    }

    void Start() {
        followTarget = Player.instance.transform;
        
    }

    void Update() {
        transform.position += Vector3.right * scrollSpeed * Time.deltaTime;

        var distance = Physics2D.Raycast((Vector2)groundPoint.position + Vector2.up * 10f, Vector2.down, 100f, whatIsGround).distance;
        // A miss reports distance zero and leaves height unchanged.
        if(distance != 0) {
            Vector3 pos = transform.position;
            // The ray starts 10 above groundPoint, so a hit at 12 lowers the camera by 2 and one
            // at 7 raises it by 3.
            pos += Vector3.down * (distance - 10f);
            transform.position = pos;
        }
    }

    public Vector3 GetWorldCursorPosition() {
        Vector2 viewport = Input.mousePosition;

        viewport.x /= Screen.width;
        viewport.y /= Screen.height;

        return camera.ViewportToWorldPoint(viewport);
    }
}
