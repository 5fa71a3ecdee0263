/*
 * Runs a two-speaker dialogue box that shows a list of DialougeString entries one at a time.
 * Pressing E advances to the next entry, and finishing the list hides the background. Start builds
 * the first script from the serialized strings with the speakers alternating. SetDialouge replaces
 * the script only after the current one has finished. Each frame Update refreshes the names and
 * image covers, handles input, shows or hides the background from HasFinishedText, and writes the
 * current entry's text.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

/// <summary>
/// One line of dialogue plus which image speaks it. The speaker name is copied when SetAttributes
/// runs, so later changes to the image names don't reach existing entries.
/// </summary>
public class DialougeString
{
    public string TheString;

    public string SpeakerNameString;
        
    private string Image1NameString;

    private string Image2NameString;

    public bool IsImage1;

    public int SentID;

    public void SetAttributes(string TheStringIn, bool IsImage1In, int SentIDIn,
        string Image1NameStringIN, string Image2NameStringIN)
    {
        TheString = TheStringIn;
            
        IsImage1 = IsImage1In;

        SentID = SentIDIn;

        Image1NameString = Image1NameStringIN;
        Image2NameString = Image2NameStringIN;

        if ( IsImage1)
        {
            SpeakerNameString = Image1NameString;
        }
        else
        {
            SpeakerNameString = Image2NameString;
        }
    }
}

public class DialougeScript : MonoBehaviour
{
    public GameObject DialougeBackground;

    public GameObject TextObject;


    [SerializeField] private string[] ScriptStringsSetup;

    public DialougeString[] ScriptStrings;


    private DialougeString CurrentString;

    /// <summary>
    /// A 1-based index: Update reads ScriptStrings[CurrStringInt - 1], so it must stay between 1
    /// and the array length.
    /// </summary>
    [SerializeField] private int CurrStringInt = 1;

    /// <summary>
    /// This starts false, so the script built in Start is shown right away, and SetDialouge refuses
    /// to replace anything until it becomes true.
    /// </summary>
    [SerializeField] private bool HasFinishedText;

    public int SentID;


    //image one
    //image one stuff
    [Header("DialougeImages")] public GameObject Image1stuff;
    public GameObject Image1Cover;

    public GameObject Image1;

    public GameObject Image1NameText;

    public Texture Image1Texture;


    public string Image1NameString;

    //image two
    public GameObject Image2stuff;
    public GameObject Image2Cover;

    public GameObject Image2;

    public GameObject Image2NameText;

    public Texture Image2Texture;


    public string Image2NameString;

    //dialougeName
    public GameObject DialougeNamePrecursorText;

    [SerializeField] private bool IsImage1Talking;


    // Start is called before the first frame update
    void Start()
    {
        //set up script
        ScriptStrings = GetAlternatingDialougeString(ScriptStringsSetup, 1);


        Image1.GetComponent<RawImage>().texture = Image1Texture;
        Image2.GetComponent<RawImage>().texture = Image2Texture;
    }


    //try to set the dialouge script, it will fail if the dialouge is currently being displayed
    public void SetDialouge(DialougeString[] ScriptStringsIN, int sentIDIn)
    {
        if (HasFinishedText)
        {
            SentID = sentIDIn;
            ScriptStrings = new DialougeString[ScriptStringsIN.Length];
            int i = 0;
            for (i = 0; i < ScriptStringsIN.Length; ++i)
            {
                ScriptStrings[i] = ScriptStringsIN[i];
            }

            CurrStringInt = 1;

            HasFinishedText = false;
        }
        else
        {
            Debug.Log("Tried to set dialouge object, dialouge already displaying");
        }
    }

    /// <summary>
    /// Covers the image that is not speaking. Example: when CurrentString.IsImage1 is true,
    /// Image2Cover is active and Image1Cover is hidden.
    /// </summary>
    private void ImagesUpdate()
    {
        Image1NameText.GetComponent<Text>().text = Image1NameString;
        Image2NameText.GetComponent<Text>().text = Image2NameString;

        if (CurrentString != null)
        {
            IsImage1Talking = CurrentString.IsImage1;

            if (CurrentString.IsImage1)
            {
                DialougeNamePrecursorText.GetComponent<Text>().text = CurrentString.SpeakerNameString + ": ";
                Image2Cover.SetActive(true);
                Image1Cover.SetActive(false);
            }
            else
            {
                DialougeNamePrecursorText.GetComponent<Text>().text = CurrentString.SpeakerNameString + ": ";
                Image1Cover.SetActive(true);
                Image2Cover.SetActive(false);
            }
        }
    }

    //Use this when attempting to set dialouge// 
    //it sets up a alternating strings so the 2nd, 4th, 6th, etc strings alternate which image is
    //talking. So that is will always be in an a,b,a,b sequence
    public DialougeString[] GetAlternatingDialougeString(string[] s, int SendID)
    {
        bool IsFirst = true;

        DialougeString[] s2 = new DialougeString[s.Length];
        int i = 0;
        for (i = 0; i < s.Length; ++i)
        {
            s2[i] = new DialougeString();
            s2[i].SetAttributes(s[i], IsFirst, SendID, Image1NameString, Image2NameString);

            IsFirst = !IsFirst;
        }

        return s2;
    }


    // Update is called once per frame
    void Update()
    {
        ImagesUpdate();


        // Loads five test lines. Like any other caller, this only takes effect once the current
        // dialogue has finished.
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            string[] s = new[] { "StrTest1", "StrTest2", "StrTest3", "StrTest4", "StrTest5" };
            DialougeString[] s2 = GetAlternatingDialougeString(s, 1);

            SetDialouge(s2, 1);
        }

        //if the player pressesE, and the dialouge strings are not null
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Example with Length 3: E moves 1 to 2, then 2 to 3, and at 3 it marks the dialogue
            // finished and resets to 1.
            if (ScriptStrings != null)
            {
                //if the dialouge strings are not at the end
                if (CurrStringInt + 1 <= ScriptStrings.Length)
                {
                    //increment dialouge
                    CurrStringInt++;
                }
                else
                {
                    //set fully finished and reset
                    HasFinishedText = true;
                    CurrStringInt = 1;
                }
            }
        }

        // Visibility follows HasFinishedText every frame, so SetDialouge makes the box reappear on
        // the next Update.
        if (HasFinishedText)
        {
            DialougeBackground.SetActive(false);
        }
        else
        {
            DialougeBackground.SetActive(true);
        }

        // The length check keeps an empty script from indexing element 0.
        if (ScriptStrings != null && ScriptStrings.Length > 0)
        {
            CurrentString = ScriptStrings[CurrStringInt - 1];

            TextObject.GetComponent<Text>().text = CurrentString.TheString;
        }
    }
}
