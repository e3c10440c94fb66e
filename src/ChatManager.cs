/*
 * A Photon behaviour that adds no members to its base class.
 */
using UnityEngine;

public class ChatManager : Photon.MonoBehaviour {
    
}
