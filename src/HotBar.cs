using UnityEngine;

/// <summary>
/// The quick-slot bar of the in-game canvas.
/// </summary>
public class HotBar : MonoBehaviour {

    public GameObject hotPanel;

    // The open quick-slot panel closes before the inventory opens.
    public void OnCloseHotForInventory()
    {
        hotPanel.SetActive(false);
    }
}
