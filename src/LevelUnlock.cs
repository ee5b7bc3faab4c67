/*
 * Locks the level-select buttons (this object's children) past the saved "LevelComplete" count by
 * disabling each one and showing its first child.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour
{
    GameObject[] buttons;
    private void Start()
    {
        buttons = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            buttons[i] = transform.GetChild(i).gameObject;
        }

        foreach (GameObject button in buttons)
        {
            button.transform.GetChild(0).gameObject.SetActive(false);
        }

        int unlockedLevel = PlayerPrefs.GetInt("LevelComplete");

        // With LevelComplete at 3, buttons 0 to 2 stay usable and 3 to 9 are locked. At least ten
        // children are required.
        for (int i = unlockedLevel; i < 10; i++)
        {
            buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
            buttons[i].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
