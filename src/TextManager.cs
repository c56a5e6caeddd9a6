/*
 * Serves localized strings, random shop and character names, fonts, and text measurement from one
 * lazily created shared instance. The constructor reads key;text lines from the text/eng resource
 * into four dictionaries in rotation, and reads name lists from text/Names_eng. Width measurement
 * goes through a per-font FontInfo that renders characters in a hidden TextMesh and caches their
 * sizes. GetWrappedStrings uses those widths to break text into lines. ParseColor turns colour
 * codes or comma-separated components into Color values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// handles all text in the game, reading from all files in the text folder as well as generating new text
/// loading fonts in as well
/// </summary>
public class TextManager {

    private static TextManager textManager;
    /// <summary>
    /// AddText spreads loaded text over textMap1 to textMap4. GetText searches them in that order,
    /// so a key present in more than one map resolves to the earliest map.
    /// </summary>
    private Dictionary<string, string> textMap1;
    private Dictionary<string, string> textMap2;
    private Dictionary<string, string> textMap3;
    private Dictionary<string, string> textMap4;
    private Dictionary<string, string> textMap5;
    /// <summary>
    /// Selects the map AddText fills next: 0, 1 and 2 pick textMap1 to textMap3, and 3 picks
    /// textMap4 and wraps back to 0.
    /// </summary>
    private int textMapCounter;
    /// <summary>
    /// the default colour of text in the game
    /// </summary>
    public static Color DefaultTextColour = new Color (0.24f, 0.12f, 0.0f);
    protected Dictionary<string, Font> fontList;
    /// <summary>
    /// Word pools: GetShopName combines list 1 with list 2, and GetPotionShopName combines list 1
    /// with list 3.
    /// </summary>
    private List<string> shopNameList1;
    private List<string> shopNameList2;
    private List<string> shopNameList3;
    /// <summary>
    /// Holds one FontInfo per font, created on first measurement and kept for the life of this
    /// instance, so each character is measured once per font.
    /// </summary>
    private Dictionary<Font, FontInfo> fonts = new Dictionary<Font, FontInfo>();

    /// <summary>
    /// basic constructor that loads in files
    /// </summary>
    protected TextManager () {
        
        textMap1 = new Dictionary<string, string> ();
        textMap2 = new Dictionary<string, string> ();
        textMap3 = new Dictionary<string, string> ();
        textMap4 = new Dictionary<string, string> ();
        textMap5 = new Dictionary<string, string> ();
        textMapCounter = 0;

        fontList = new Dictionary<string, Font> ();
        // Each list comes from the first line in text/Names_eng that starts with its key; if no
        // such line exists, the list stays empty.
        shopNameList1 = LoadNamesFromFile ("text/Names_eng", "shopNameList1");
        shopNameList2 = LoadNamesFromFile ("text/Names_eng", "shopNameList2");
        shopNameList3 = LoadNamesFromFile ("text/Names_eng", "shopNameList3");

        LoadTextFromFile ( "text/eng");
    }

    /// <summary>
    /// returns a singelton over the game
    /// </summary>
    /// <returns></returns>
    public static TextManager getTextManager () {
        // Creates the instance on the first call; every later call returns the same instance.
        if (textManager == null) {
            textManager = new TextManager ();
        }
        return textManager;
    }

    /// <summary>
    /// returns text from a string, used in place of what was previously an instance of the class
    /// </summary>
    /// <param name="_key">the key in the text file</param>
    /// <returns>the string associated with that key</returns>
    public static string Text(string _key) {
        // Reads the static field directly, so this fails with a null reference if getTextManager
        // has not yet created the instance.
        return textManager.GetText( _key );
    }

    private void LoadTextFromFile ( string _filePath ) {
        TextAsset _container = (TextAsset)Resources.Load ( _filePath );
        int index = 0;
        // Splitting on both \r and \n turns each CRLF pair into an extra empty entry. That entry
        // has no semicolon and is skipped like any other such line.
        string[] allLines = _container.text.Split ( new char[] { '\r', '\n' } );
        string _key, _text;
        foreach ( string line in allLines ) {
            // Only the first semicolon separates key from text, so 'a;b;c' gives key 'a' and text
            // 'b;c'.
            index = line.IndexOf ( ";" );
            if ( index >= 0 ) {
                _key = line.Substring ( 0, index );
                _text = line.Substring ( index + 1 );
                // Turns the two-character sequence backslash-n written in the file into a real
                // line break.
                _text = _text.Replace ( "\\n", "\n" );
                AddText ( _key, _text );
            }
        }
    }

    private List<string> LoadNamesFromFile(string _filePath, string _key){
        List<string> _returnList = new List<string> ();
        TextAsset _container = (TextAsset)Resources.Load ( _filePath );
        int index = 0;
        string[] allLines = _container.text.Split ( new char[] { '\r', '\n' } );
        string names;
        foreach ( string line in allLines ) {
            // StartsWith is a prefix test, so a line whose key merely begins with _key also
            // matches. The first matching line that has a semicolon wins and ends the loop.
            if (line.StartsWith(_key)){
                index = line.IndexOf ( ";" );
                if ( index >= 0 ) {
                    names = line.Substring ( index + 1 );
                    // Names are separated by '|' with no trimming, so 'Red|Old Oak' yields 'Red'
                    // and 'Old Oak'.
                    string[] allNames = names.Split ( new char[] { '|' } );
                    _returnList.AddRange(allNames);
                    break;
                }
            }
        }
        return _returnList;
    }

    public string GetShopName(){
        // Integer Random.Range excludes its upper bound, so every picked index is valid as long as
        // both lists are non-empty.
        return shopNameList1[UnityEngine.Random.Range(0, shopNameList1.Count)] + " " + shopNameList2[UnityEngine.Random.Range(0,shopNameList2.Count)];
    }
    public string GetPotionShopName(){
        return shopNameList1[UnityEngine.Random.Range(0, shopNameList1.Count)] + " " + shopNameList3[UnityEngine.Random.Range(0,shopNameList3.Count)];
    }
    public string GetCharacterName( PlayerClass _class, PlayerRace _race, bool _isFemale ) {

        // Re-reads the names resource on every call. The race key supplies one list, and the class
        // key, which also depends on _isFemale, supplies the other.
        List<string> nameList = LoadNamesFromFile( "text/Names_eng", _race.GetNameListKey() );
        List<string> surnameList = LoadNamesFromFile( "text/Names_eng", _class.GetNameListKey( _isFemale ));
        // An empty list is padded with one empty string so the random pick always has an index; if
        // both lists are empty, the result is a single space.
        if (surnameList.Count == 0){ 
            surnameList.Add("");

        }
        if (nameList.Count == 0){
            nameList.Add("");
        }
        return surnameList[UnityEngine.Random.Range(0, surnameList.Count)] + " " + nameList[UnityEngine.Random.Range(0,nameList.Count)];
    }

    protected void AddText ( string _key, string _text ) {
        // Dictionary.Add throws if the key is already in the chosen map. A repeated key that lands
        // in a different map is stored and then shadowed by the earlier map in GetText.
        if ( textMapCounter > 2 ) {
            textMap4.Add ( _key, _text );
            textMapCounter = 0;
        } else if ( textMapCounter > 1 ) {
            textMap3.Add ( _key, _text );
            textMapCounter++;
        } else if ( textMapCounter > 0 ) {
            textMap2.Add ( _key, _text );
            textMapCounter++;
        } else {
            textMap1.Add ( _key, _text );
            textMapCounter++;
        }
    }

    /// <summary>
    /// returns text from a key
    /// </summary>
    /// <param name="_key">the key in the text file</param>
    /// <returns>the text</returns>
    public string GetText ( string _key ) {
        string _text;
        // A key found in none of the maps yields string.Empty rather than null.
        if ( textMap1.TryGetValue ( _key, out _text ) ) {
            return _text;
        } else if ( textMap2.TryGetValue ( _key, out _text ) ) {
            return _text;
        } else if ( textMap3.TryGetValue ( _key, out _text ) ) {
            return _text;
        } else if ( textMap4.TryGetValue ( _key, out _text ) ) {
            return _text;
        } else {
            return string.Empty;
        }
    }

    /// <summary>
    /// returns a refrence to a font asset based on a file path
    /// </summary>
    /// <param name="_fontPath"></param>
    /// <returns></returns>
    public Font GetFont(string _fontPath){
        if ( fontList.ContainsKey( _fontPath )){
            return fontList[ _fontPath ];
        }
        // Resources.Load returns null for a path with no asset; that null is cached, and later
        // calls return it without reloading.
        Font _returnFont = (Font)Resources.Load ( _fontPath) ;
        fontList.Add(_fontPath, _returnFont);
        return _returnFont;
    }

    /// <summary>
    /// determines the pixel width of a string
    /// </summary>
    /// <param name="_text">the string to get the width of</param>
    /// <param name="_font">the font the text is in</param>
    /// <returns>the width in pixes</returns>
    public float StringWidth( string _text, Font _font ) {
        FontInfo fontInfo;
        // Creating a FontInfo measures the space character, which sets whitespaceDimensions before
        // GetWrappedStrings reads it.
        if ( !fonts.TryGetValue ( _font, out fontInfo ) ) {
            fontInfo = new FontInfo ( _font );
            fonts.Add ( _font, fontInfo );
        }
        return fontInfo.StringWidth ( _text );
    }

    /// <summary>
    /// used to split up a string that is too long
    /// splits into words, and adds them to each string until doing so would make them too long
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_maxWidth"></param>
    /// <param name="_font"></param>
    /// <returns></returns>
    public List<string> GetWrappedStrings ( string _text, float _maxWidth, Font _font ) {
        // A negative width is clamped to 0.1 so every word longer than one letter is still split below.
        if ( _maxWidth < 0 ) {
            _maxWidth = 0.1f;
        }
        // Empty input yields one line holding a single space, so callers always get at least one
        // entry. Empty segments between consecutive line breaks come back the same way through the
        // recursion below.
        if ( _text.Length == 0 ) {
            return new List<string> () { " " };
        }
        FontInfo fontInfo;
        if ( !fonts.TryGetValue ( _font, out fontInfo ) ) {
            fontInfo = new FontInfo ( _font );
            fonts.Add ( _font, fontInfo );
        }

        // Explicit line breaks are handled first: each segment is wrapped on its own, and the
        // results are concatenated in order.
        string[] _splitText = _text.Split ( new char[] { '\n' } );
        if ( _splitText.Length > 1 ) {
            List<string> _builtReturn = new List<string> ();
            foreach ( string _subLine in _splitText ) {
                _builtReturn.AddRange ( GetWrappedStrings ( _subLine, _maxWidth, _font ) );
            }
            return _builtReturn;
        }

        List<string> _words = new List<string> ( _text.Split ( new char[] { ' ' } ) );
        List<string> returnStrings = new List<string> ();
        // Text with no spaces is returned as one unchanged line, even when wider than _maxWidth;
        // only words inside multi-word text get cut.
        if ( _words.Count <= 1 ) {
            return _words;
        }

        string reconstructedSubString = string.Empty;
        string _currentWord;
        float _currentWordWidth;
        float _whitespaceWidth = fontInfo.whitespaceDimensions.x;
        float _subStringWidth = 0;
        for ( int i = 0; i < _words.Count; i++ ) {
            _currentWord = _words[i];
            _currentWordWidth = fontInfo.StringWidth ( _currentWord );

            //split words that are longer than a single line
            if ( _currentWordWidth > _maxWidth && _currentWord.Length > 1 ) {
                string _startWord = _currentWord, _endWord;
                int _lastIndex = _startWord.Length - 1;
                while ( _startWord.Length > 1 && fontInfo.StringWidth ( _startWord ) > _maxWidth ) {
                    _startWord = _startWord.Remove ( _lastIndex );
                    _lastIndex--;
                }
                _endWord = _currentWord.Substring ( _lastIndex + 1 );
                _words[i] = _startWord;
                _currentWord = _startWord;
                _currentWordWidth = fontInfo.StringWidth ( _currentWord );
                _words.Insert ( i + 1, _endWord );
            }

            // The gap width counts even for a line's first word. Example with max 10, gap 1 and
            // three words of width 4: 0+1+4 fits, 4+1+4 fits for width 9, then 9+1+4 exceeds, so
            // the first line is flushed. If the line is still empty at this point, the flush adds
            // an empty string.
            if ( _subStringWidth + _whitespaceWidth + _currentWordWidth > _maxWidth ) {
                returnStrings.Add ( reconstructedSubString );
                reconstructedSubString = string.Empty;
                _subStringWidth = 0;
            }
            if ( _subStringWidth > 0 ) {
                reconstructedSubString += " ";
                _subStringWidth += _whitespaceWidth;
            }
            reconstructedSubString += _currentWord;
            _subStringWidth += _currentWordWidth;
        }
        // The last line is added only if it has width, so trailing zero-width words add nothing.
        if ( _subStringWidth > 0 ) {
            returnStrings.Add ( reconstructedSubString );
        }
        
        return returnStrings;
    }
    private class FontInfo {
        /// <summary>
        /// Measured size per character; characters the font lacks are stored as zero, except the
        /// space.
        /// </summary>
        public Dictionary<char, Vector2> characterDimensions = new Dictionary<char, Vector2> ();
        public Vector2 whitespaceDimensions;
        private TextMesh textMesh;
        private Renderer renderer;
        private Font font;
        

        public FontInfo ( Font _font ) {
            font = _font;
            CreateTextMesh ();
            CharWidth ( ' ' );
        }
        private void CreateTextMesh () {
            TextMeshBase _container = TextMeshBase.CreateNew( font );
            textMesh = _container.TextMesh;
            renderer = textMesh.renderer;
            // The mesh exists only for measuring, so its renderer is hidden.
            renderer.enabled = false;
        }
        public float StringWidth ( string _string ) {
            // Strips markup before measuring: each pass removes from the first '!#' through the
            // first '#!', with the +2 covering the closing marker, so 'a!#x#!b' measures as 'ab'.
            while ( _string.Contains ( "!#" ) ) {
                _string = _string.Remove ( _string.IndexOf ( "!#" ), ( _string.IndexOf ( "#!" ) - _string.IndexOf ( "!#" ) + 2 ) );
            }
            float _width = 0;
            for ( int i = 0; i < _string.Length; i++ ) {
                _width += CharWidth ( _string[i] );
            }
  
            return _width;
        }
        public float CharWidth ( char _char ) {
            Vector2 _size = Vector2.zero;
            if ( characterDimensions.TryGetValue ( _char, out _size ) ) {
                return _size.x;
            }
            // Recreates the mesh if textMesh is null before measuring.
            if ( textMesh == null ) {
                CreateTextMesh ();
            }
            if ( font.HasCharacter ( _char ) ) {
                textMesh.text = _char + string.Empty;
                _size.x = renderer.bounds.size.x;
                _size.y = renderer.bounds.size.y;
            }
            // The space is measured between glyphs: the width of 'i i' minus the width of 'ii'
            // leaves only the gap. This overwrites any single-character result above and records
            // whitespaceDimensions.
            if ( _char == ' ' ) {
                textMesh.text = "i i";
                _size.x = renderer.bounds.size.x;
                _size.y = renderer.bounds.size.y;
                textMesh.text = "ii";
                _size.x -= renderer.bounds.size.x;
                _size.y -= renderer.bounds.size.y;
                whitespaceDimensions = _size;
            }
            characterDimensions.Add ( _char, _size );
            return _size.x;
        }
    }
    public Color ParseColor ( string _colorString ) {
        switch ( _colorString ) {
            default:
                // Any string that matches no named code is read as comma-separated red, green,
                // blue and optional alpha floats. Fewer than three parts, or a non-number, throws.
                string[] rgba = _colorString.Split ( new char[] { ',' } );
                float _red = float.Parse ( rgba[0] ), _green = float.Parse ( rgba[1] ), _blue = float.Parse ( rgba[2] ), _alpha = 1;
                if ( rgba.Length > 3 ) {
                    _alpha = float.Parse ( rgba[3] );
                }
                return new Color ( _red, _green, _blue, _alpha );
            case "a":
                return Color.red;
            case "b":
                return new Color ( 0.3f, 1, 1 );
            case "b_paper":
                return new Color ( 0.298039216f, 0.5254902f, 1 );
            case "g":
                return Color.green;
            case "w":
                return Color.white;
            case "y":
                return new Color ( 0.73f, 0.68f, 0.0f );
            case "y_paper":
                return new Color ( 0.5f, 0.45f, 0.0f );
            case "m":
                return Color.magenta;
            case "c":
                return Color.cyan;
            case "c_paper":
                return new Color ( 0.2f, 0.73f, 0.73f );
            case "o":
                return new Color ( 0.768f, 0.345f, 0.1f );
            case "x":
                return Color.black;
            case "gry":
                return new Color ( 0.75f, 0.75f, 0.75f );
            case "orange":
                return new Color ( 1, 0.4509804f, 0.1764706f );
        }
    }


    private string ColorToHex ( Color32 color ) {
        // Each byte becomes two uppercase hex digits and alpha is left out, so (255, 128, 0, a)
        // gives 'FF8000'.
        string hex = color.r.ToString ( "X2" ) + color.g.ToString ( "X2" ) + color.b.ToString ( "X2" );
        return hex;
    }

    public static string ConvertToHiddenString ( string _startingString ) {
        char[] returnArray = _startingString.ToCharArray ();
        for ( int i = 0; i < returnArray.Length; i++ ) {
            // Spaces and newlines are kept so the masked text keeps its word and line layout: 'ab
            // c' becomes '?? ?'.
            if ( returnArray[i] != ' ' && returnArray[i] != '\n' ) {
                returnArray[i] = '?';
            } 
        }
        return new string ( returnArray );
    }
}
