/*
 * Fills a loading bar at speed percent per second, while a fixed one-second Invoke loads build
 * index 3 whatever the bar shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    public Image loadingImage;

    [SerializeField]
    private float currentAmount;
    [SerializeField]
    private float speed;

    bool startLoad;
    // Start is called before the first frame update
    void Start()
    {
        startLoad = false;
        currentAmount = 0;
        Invoke("LoadScene", 1f);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(3);
    }

    // Update is called once per frame
    void Update()
    {
        if (currentAmount < 100)
        {
            Debug.Log("Loading");
            currentAmount += speed * Time.deltaTime;
        }
        // With speed 50, the bar reads 0.5 after one second, when the scene load starts.
        loadingImage.fillAmount = currentAmount / 100;
    }

    private void OnEnable()
    {
        startLoad = true;
    }
}
