/*
 * Drives a loading cover animation in both directions and loads scenes behind it. At Start in each
 * scene the clip plays backward to uncover the screen. When it stops, Update deactivates the
 * object and sets getIsHide. LoadLevel reactivates the cover and plays the clip forward with the
 * collider on. Update then loads the named scene once the clip has stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_LoadingUI : MonoBehaviour
{
    private static UI_LoadingUI _inter;

    private static string loadSceneName = "Start";
    private static bool loadScene = false;

    /// <summary>
    /// This is static and read by other scripts through getIsHide; Start clears it in each new
    /// scene.
    /// </summary>
    private static bool isHide = false;

    public static bool getIsHide { get { return isHide; } }

    /// <summary>
    /// Tells PlayAnimation which direction to play next, and PlayAnimation flips it. After the
    /// uncover it is false, which lets Update hide the object; after the cover it is true.
    /// </summary>
    private static bool isShow = true;
    public GameObject boxCollider;

    private Animation loadAnimation;
    private string animationName = "LoadingAnimation02";

    void Awake()
    {
        _inter = this;
    }

    void Start()
    {
        loadAnimation = GetComponent<Animation>();

        isShow = true;
        loadScene = false;

        isHide = false;

        PlayAnimation();
    }

    void Update()
    {
        // This is checked every frame once the cover clip stops. The next scene's instance clears
        // loadScene in its Start.
        if(!loadAnimation.isPlaying && loadScene)
        {
            SceneManager.LoadScene(loadSceneName);
        }

        if (!isShow && !loadAnimation.isPlaying)
        {
            isHide = true;
            gameObject.SetActive(false);
        }
    }

    void PlayAnimation()
    {
        if(isShow)
        {
            // Starting at the clip's end with speed -2 plays it backward at double speed.
            loadAnimation[animationName].time = loadAnimation[animationName].clip.length;
            loadAnimation[animationName].speed = -2f;
            loadAnimation.Play();
            // The collider is off while uncovering and on while covering, so it is present only
            // while the cover is up.
            boxCollider.SetActive(false);
            isShow = false;

            Cyvotor_AudioManager.inter.Play("MOVEMENT_Snow_RR1_mono");
        }
        else
        {
            loadAnimation[animationName].time = 0f;
            loadAnimation[animationName].speed = 2f;
            loadAnimation.Play();
            boxCollider.SetActive(true);
            isShow = true;
        }
    }

    /// <summary>
    /// Needs an instance from Awake in the current scene. Setting isShow false makes PlayAnimation
    /// take the forward branch, which covers the screen. Update also stays blocked from hiding
    /// only because loadScene is set.
    /// </summary>
    public static void LoadLevel(string sceneName)
    {
        loadSceneName = sceneName;
        loadScene = true;
        isShow = false;
        _inter.gameObject.SetActive(true);
        _inter.PlayAnimation();
    }
}
