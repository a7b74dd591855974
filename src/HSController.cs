using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Linq;

public class HSController : MonoBehaviour
{
    public int score;
    public string name;
    public int rank;

    private GameObject[] numberEntries;
    public GameObject[] nameEntries;   //Public - you will assign this in inspector

    bool hasStarted;

    private string secretKey = "SECRET_KEY_PLACEHOLDER"; // Edit this key and make sure it's the same as on your server
    public string addScoreURL = "http://scores.example/addscore.php?"; //be sure to add a ? to your url
    public string highscoreURL = "http://scores.example/display.php?";
    public string topscoresURL = "http://scores.example/topscores.php";
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {

        if (Time.timeSinceLevelLoad > .5f && hasStarted == false && this.gameObject.activeInHierarchy == true)
        {
            startStuff();
            hasStarted = true;
        }

    }

    // remember to use StartCoroutine when calling this function!
    IEnumerator PostScores(string name, int score)
    {
        //This connects to a server side php script that will add the name and score to a MySQL DB.
        // Supply it with a string representing the players name and the players score.
        string hash = Md5Sum(name + score + secretKey);

        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post; // Wait until the download is done
    }

    public IEnumerator GetScores()
    {
        WWW hs_get = new WWW(highscoreURL);
        yield return hs_get;

        if (hs_get.error != null)
        {
            Error(hs_get); // There was an error getting the high score
            for (int i = 0; i < nameEntries.Length; i++)
            {
                nameEntries[i].GetComponent<UILabel>().text = "Can't Load Scores";
            }
        }
        else
        {


            string[] textlist = hs_get.text.Split(new string[] { "\n", "\t" }, System.StringSplitOptions.None);
            string[] Names = new string[Mathf.FloorToInt(textlist.Length / 2)];
            string[] Scores = new string[Names.Length];

            for (int i = 0; i < Names.Length * 2; i++)
            {
                print(textlist[i]);
                //This is how your scores are displayed. I made it with Names and scores listed like this:
                // Name1 \t (tab) Score1 \n (new line)
                // So, I split the long string into individual lines at the "new line" token and then 
                // split each line on the tab token.

                if (i % 2 == 0)
                {
                    Names[Mathf.FloorToInt(i / 2)] = textlist[i];
                }

                else
                {
                    Scores[Mathf.FloorToInt(i / 2)] = textlist[i];
                }
            }

            for (int i = 0; i < Names.Length; i++)
            {
                // This sets the VialName and Number Labels to the correct values.
                nameEntries[i].GetComponent<UILabel>().text = Names[i];
                numberEntries[i].GetComponent<UILabel>().text = Scores[i];

                if (Names[i] == PlayerPrefs.GetString("PlayerName"))
                {
                    GameObject.Find("NameEntryYou").GetComponent<UILabel>().text = Names[i];
                    GameObject.Find("NumberEntryYou").GetComponent<UILabel>().text = Scores[i];
                    GameObject.Find("RankEntryYou").GetComponent<UILabel>().text = (i + 1).ToString() + ".";
                    //rank set here
                }

            }
            for (int i = Names.Length; i < nameEntries.Length; i++)
            {
                // This sets the VialName and Number Labels to the correct values.
                nameEntries[i].GetComponent<UILabel>().text = "N/A";
                numberEntries[i].GetComponent<UILabel>().text = "0";

            }

        }
    }

    IEnumerator GrabRank(string name)
    {

        WWW RankGrabAttempt = new WWW(topscoresURL + "?name=" + WWW.EscapeURL(name));
        yield return RankGrabAttempt;

        if (RankGrabAttempt.error == null)
        {
            rank = int.Parse(RankGrabAttempt.text);
            StartCoroutine(GetScores());
        }
        else
        {
            Error(RankGrabAttempt);
        }


    }

    // Error Reporter
    void Error(WWW entry)
    {
        print("There was an error getting the high score: " + entry.error);
    }

    // Hash function to encrypt our data
    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    GameObject[] FindObsWithTag(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).OrderBy(go => go.name).ToArray();
    }
    public void startStuff()
    {
        if (PlayerPrefs.HasKey("PlayerName"))
        {
            StartCoroutine(PostScores(PlayerPrefs.GetString("PlayerName"), PlayerPrefs.GetInt("TotalStars")));
        }


        GameObject.Find("NameEntryYou").GetComponent<UILabel>().text = PlayerPrefs.GetString("PlayerName");
        GameObject.Find("NumberEntryYou").GetComponent<UILabel>().text = PlayerPrefs.GetInt("TotalStars").ToString();
        numberEntries = FindObsWithTag("NumberEntry");
        nameEntries = FindObsWithTag("NameEntry");

        StartCoroutine(GetScores());
    }
}
