namespace Populous_IDE.ThreeDeeView
{
    /// <summary>
    /// This enumeration is used when drawing the map on a 3D view (ThreedeeView)
    /// indicating the information to draw
    /// </summary>
    public enum ThreeDeeDrawMode : int
    {
        LandOnly = 0,
        LandAndObjects = 1,
        LandAndMarkers = 2,
    }
}
