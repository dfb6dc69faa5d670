using System;

/// <summary>
/// The Dash vampire's movement settings: those of the vampire hero, but with gravity 20 (DashVampireController
/// works its jump speed out from that: height 5 gives sqrt(200)).
/// </summary>
[Serializable]
public class DashVampireControllerMovement : VampireControllerMovement
{
    public DashVampireControllerMovement()
    {
        gravity = 20f;
    }
}
