using UnityEngine;

/// <summary>
/// The player's movement; death switches it off and the respawn switches it on.
/// </summary>
public class PlayerMoveController : MonoBehaviour {

}
