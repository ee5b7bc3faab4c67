using UnityEngine;

public class GameCompleteScript : MonoBehaviour
{
    public GameObject levelFailDialog;

    public void LevelFail()
    {
        levelFailDialog.SetActive(true);
        // Halts play behind the dialog, as the level-complete dialog does.
        Time.timeScale = 0;
    }
}
