using UnityEngine;

public class MouseBehaviour : MonoBehaviour
{
    public static MouseBehaviour Instance; //for singleton,, this method is indeed useless
    
    private Camera cam;
    private LineRenderer lineR;


    void Start()
    {
        // Assigned in Start, so anything reading Instance in Awake gets null.
        Instance = this;
        cam = Camera.main;
        lineR = GetComponent<LineRenderer>();
        // The system cursor is hidden, and this object stands in for it.
        Cursor.visible = false;
    }


    // Update is called once per frame
    void Update()
    {
        // mousePosition has z 0, which maps to the camera's own z; one unit forward puts the
        // cursor in front of it.
        transform.position = cam.ScreenToWorldPoint(Input.mousePosition) + Vector3.forward; //place the mouse at camera in screen pos
    }

    public void DrawLine(Vector2 gunPos) //for raycast
    {
        if (!lineR.enabled)
        {
            lineR.enabled = true;
        }
        lineR.SetPosition(0, transform.position);
        lineR.SetPosition(1, gunPos);
    }

    public void HideLine()
    {
        lineR.enabled = false;
    }
}
