/*
 * Destroys its object once it falls too far below the camera given through SetCamera, which must
 * be set before the first Update.
 */
using UnityEngine;

public class OutOfBoundsDestructor : MonoBehaviour {

    private Rigidbody2D body;
    private Camera cullingCamera; 

	// Use this for initialization
    public void Start () {
        body = GetComponent<Rigidbody2D>();
    }

    public void SetCamera(Camera culling_camera) {
        cullingCamera = culling_camera;
    }
	
	// Update is called once per frame
    void Update () {
        float culling_distance = Constants.SCREEN_HEIGHT;
        // The limit is half a screen plus culling_distance, so 1.5 screen heights; if
        // SCREEN_HEIGHT were 100, the object would go once more than 150 below the camera.
        if (body.transform.position.y - cullingCamera.transform.localPosition.y < - Constants.SCREEN_HEIGHT / 2.0f - culling_distance) {
            Destroy(gameObject);
        }
    }
}
