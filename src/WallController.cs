[System.Serializable]
public class WallController : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject LeftWall;
    public UnityEngine.GameObject RightWall;
    public UnityEngine.GameObject TopWall;
    
    public virtual void Start()
    {
        // The whole setup runs only when LeftWall is assigned in the Inspector; otherwise no wall
        // is moved.
        if(LeftWall != null)
        {
            UnityEngine.MonoBehaviour.print("Hello");
            // The assigned references are replaced by whichever objects carry these tags.
            LeftWall = UnityEngine.GameObject.FindWithTag("LeftWall");
            RightWall = UnityEngine.GameObject.FindWithTag("RightWall");
            TopWall = UnityEngine.GameObject.FindWithTag("TopWall");

            // Set left wall position to the left edge of the screen
            float leftX = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0)).x;
            // Vector3 is a struct, so the position is copied, edited and assigned back. Only x
            // changes; y and z keep their scene values.
            UnityEngine.Vector3 leftWallPos = LeftWall.transform.position;
            leftWallPos.x = leftX;
            LeftWall.transform.position = leftWallPos;
            
            // Set right wall position to the right edge of the screen
            float rightX = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 0)).x;
            UnityEngine.Vector3 rightWallPos = RightWall.transform.position;
            rightWallPos.x = rightX;
            RightWall.transform.position = rightWallPos;
            
            // Set top wall position to the top edge of the screen
            float topY = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, UnityEngine.Screen.height, 0)).y;
            // Only y changes here, so the top wall keeps its x and z.
            UnityEngine.Vector3 topWallPos = TopWall.transform.position;
            topWallPos.y = topY;
            TopWall.transform.position = topWallPos;
        }
    }
    
    public virtual void Update()
    {

    }

    public virtual void Main()
    {
    }
}
