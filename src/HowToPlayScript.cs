/*
 * Runs a how-to-play slideshow whose visibility follows IsShowHowToPlay, which Escape clears; A/D
 * or the arrow keys step through the textures with wraparound, updating the RawImage and the "(n
 * OF total)" counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayScript : MonoBehaviour
{
    [SerializeField] int CurrentHelpView;
    [SerializeField] Texture[] textures;

    [SerializeField] GameObject HelpGameobject;
    [SerializeField] Text BottomSlidesNumberText;

    public bool IsShowHowToPlay;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Escape only hides the slideshow; nothing in this class sets IsShowHowToPlay back to
        // true.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            IsShowHowToPlay = false;
        }
        HelpGameobject.SetActive(IsShowHowToPlay);
        // Keys are read even while hidden, so the slide can change out of view.
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            CurrentHelpView--;
        }
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            CurrentHelpView++;
        }

        // Wraps at both ends: with 4 textures, Left at slide 0 goes to index 3. The textures array
        // must hold at least one texture for the indexing below.
        if (CurrentHelpView < 0)
        {
            CurrentHelpView = textures.Length - 1;
        }
        if (CurrentHelpView > textures.Length - 1)
        {
            CurrentHelpView = 0;
        }

        BottomSlidesNumberText.text = "(" + (CurrentHelpView + 1) + " OF " + textures.Length + ")";

        HelpGameobject.GetComponent<RawImage>().texture = textures[CurrentHelpView];
    }
}
