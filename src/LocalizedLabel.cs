/*
 * Localized TextMeshPro label. setKey looks the key up in the game's Locale, turns a literal
 * backslash-n into a line break, can uppercase, and picks the hieroglyph font for japanese or
 * chinese and the alphabet font otherwise. Start applies the inspector key only when it is not
 * "null" and autoUpdate is on.
 */
using TMPro;
using UnityEngine;

public class LocalizedLabel : MonoBehaviour {

    public string key = "null";
    public bool autoUpdate = true;

    public bool uppercase = false;

    private Locale locale = null;
    private TextMeshPro txt;
    
    private int curLoc;

    private int timer = 20;
    
    void Awake()
    {
        locale = GameModel.GetInstance().locale;
        txt = GetComponent<TextMeshPro>();
    }
    
	// Use this for initialization
	void Start () {
	    if (key != "null" && autoUpdate)
        {
            setKey(key);
        }
	}

    public void setKey(string _key)
    {
        // A null or empty key blanks the text and keeps the previous key.
        bool isCorrect = _key != string.Empty && _key != null;
        if (isCorrect)
        {
            key = _key;
            setText(locale.textByKey(_key));
            setFont(locale.CurrentLocale);
        }
        else
        {
            txt.text = string.Empty;
        }
    }
    
    private void setText(string t)
    {
        // The two characters backslash and n in the text data become a real newline.
        t = t.Replace("\\n", "\n");
        if (!uppercase)
        {
            txt.text = t;
        }
        else
        {
            txt.text = t.ToUpper();
        }
    }

    private void setFont(string _loc)
    {
        if (_loc == "japanese" || _loc == "chinese")
        {
            txt.font = GUIManager.Instance.font_ierogliph;
        }
        else
        {
            txt.font = GUIManager.Instance.font_abc;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
