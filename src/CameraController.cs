/*
 * Gives other scripts the camera's Rigidbody2D and its visible world size, both taken from the
 * same object in Awake; CameraSize reads orthographicSize on each call, so size 5 gives Height 10.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Background background;

    private void Awake() {
        Rigidbody2D = GetComponent<Rigidbody2D>();
        Size = new CameraSize(GetComponent<Camera>());
    }

    public Rigidbody2D Rigidbody2D { get; private set; }

    public CameraSize Size { get; private set; }

    /// <summary>
    /// The world size the orthographic camera shows.
    /// </summary>
    public class CameraSize {

        private Camera camera;

        public CameraSize(Camera camera) {
            this.camera = camera;
        }

        public float Height {
            get {
                return 2f * camera.orthographicSize;
            }
        }
    }
}
