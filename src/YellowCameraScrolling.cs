/// <summary>
/// The scrolling camera of the yellow (speed) levels; the yellow power-up sets its distance.
/// </summary>
public class YellowCameraScrolling : CameraScrolling
{
}
