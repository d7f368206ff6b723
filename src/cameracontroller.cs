using UnityEngine;

public class cameracontroller : MonoBehaviour
{
    public float smooth = 0.125f;
    public Transform target;
    public Vector3 vec;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
            Vector3 desiredPos = target.position + vec;
            // With smooth at 0.125 the camera closes one eighth of the remaining gap each frame,
            // so an 8-unit lag becomes 7.
            transform.position = Vector3.Lerp(transform.position, desiredPos, smooth);
    }
}
