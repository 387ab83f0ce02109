// Stand-in for the EasyTouch asset: the touch-up event, raised by the host's touches.
public class Gesture
{
}

public static class EasyTouch
{
    public delegate void TouchUpHandler(Gesture gesture);
    public static event TouchUpHandler On_TouchUp;

    public static void RaiseTouchUp(Gesture gesture)
    {
        if (On_TouchUp != null)
        {
            On_TouchUp(gesture);
        }
    }
}
