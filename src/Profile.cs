/*
 * Stores settings and up to five player profiles in PlayerPrefs. Settings live under bare key
 * names. Profile data is keyed by the active profile number, a '#' and a Keys name, and pack data
 * adds the pack number, as in '0#StarsInPack1'. Reading a missing settings or active-profile key
 * writes defaults first, and reading pack data writes a default line sized from
 * SelectLevel.LevelInPack. Per-level data is packed into strings: one '0' or '1' per level for
 * unlocks, one digit per level for stars, and scores separated by 's'.
 */
using UnityEngine;
using System;

public static class Profile
{
    #region Чит код

        /// <summary>
        /// A player whose name equals this text gets every level of a pack unlocked, and 333 stars,
        /// when that pack's unlock line is first created.
        /// </summary>
        public const string CHEATCODE = "cheatcode";

    #endregion
    #region Pack

        /// <summary>
        /// MAX_PROFILE bounds the profile slots to 0..4. MAX_PACK is the highest pack number Delete
        /// clears, so packs 0 and 1 are removed.
        /// </summary>
        private const int MAX_PROFILE = 5;
        private const int MAX_PACK = 1;

    #endregion

    /// <summary>
    /// Creates profile 0 named Player and makes it active. It runs whenever the active-profile key
    /// is missing.
    /// </summary>
    private static void Deffault() 
    {    
        CreatePlayer("Player", 0);
    }

    #region Setting    

    public static class Settings
    {        
        /// <summary>
        /// Rewrites all five settings at once, so a getter that finds its own key missing also
        /// resets the other four to fullscreen, 1024x768 and full volumes.
        /// </summary>
        private static void Deffault()
        {
            FullScreen = true;
            ResolutionWidth = 1024;
            ResolutionHeight = 768;
            VolumeMusic = 1;
            VolumeSound = 1;   
        }

        /// <summary>
        /// Stored inverted: 0 means fullscreen and 1 means windowed, and any nonzero stored value
        /// reads as false.
        /// </summary>
        public static bool FullScreen {
            get {
                string key = Profile.Keys.FullScreen.ToString();

                if (!PlayerPrefs.HasKey(key)) {
                    Deffault();
                }

                int flag = PlayerPrefs.GetInt(key);

                if (flag == 0)
                {
                    return true;
                }

                return false;
            }
            set {
                string key = Profile.Keys.FullScreen.ToString();


                if (value)
                {
                    PlayerPrefs.SetInt(key, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(key, 1);
                }
            }
        }

        public static int ResolutionWidth {
            get {
                string key = Profile.Keys.ResolutionWidth.ToString();

                if (!PlayerPrefs.HasKey(key)) {
                    Deffault();
                }
                return PlayerPrefs.GetInt(key);
            }
            set {
                string key = Profile.Keys.ResolutionWidth.ToString();
                PlayerPrefs.SetInt(key, value);
            }
        }

        public static int ResolutionHeight {
            get {
                string key = Profile.Keys.ResolutionHeight.ToString();

                if (!PlayerPrefs.HasKey(key)) {
                    Deffault();
                }
                
                return PlayerPrefs.GetInt(key);
            }
            set {
                string key = Profile.Keys.ResolutionHeight.ToString();

                PlayerPrefs.SetInt(key, value);
            }
        }

        public static float VolumeMusic {
            get {
                string key = Profile.Keys.VolumeMusic.ToString();

                if (!PlayerPrefs.HasKey(key)) {
                    Deffault();
                }

                return PlayerPrefs.GetFloat(key);
            }
            set {
                string key = Profile.Keys.VolumeMusic.ToString();

                PlayerPrefs.SetFloat(key, value);
            }
        }

        public static float VolumeSound {
            get {
                string key = Profile.Keys.VolumeSound.ToString();

                if (!PlayerPrefs.HasKey(key)) {
                    Deffault();
                }

                return PlayerPrefs.GetFloat(key);
            }
            set {
                string key = Profile.Keys.VolumeSound.ToString();

                PlayerPrefs.SetFloat(key, value);
            }
        }
    }

    #endregion

    #region Names of keys

    enum Keys { 
    //	Настройки
        FullScreen,             // bool
        ResolutionWidth,        // int
        ResolutionHeight,       // int
        VolumeMusic,            // float       
        VolumeSound,            // float
    //	Информация об игроке.
        ActiveProfile,          // int
        PlayerName,             // string
        LevelOpenInPack,        // bool[] (string)
        StarsInPack,            // int[] (string)
        ScoresInPack,           // int[] (string)
        StarsAmountPlayer,      // int  (string)
        ScoresAmountPlayer,     // int  (string)
        AmountStarsInPack,      // int  (string)
    }

    /// <summary>
    /// Builds keys such as '2#PlayerName' for profile 2.
    /// </summary>
    static string GetKeyName(Keys key, int nomber)
    {
        return nomber.ToString() + "#" + key.ToString();
    }

    #endregion

    #region Управления профилем

    /// <summary>
    /// The getter creates the default profile when no profile has ever been chosen. The setter
    /// ignores numbers outside 0..4.
    /// </summary>
    public static int ActiveProfile {
        get {
            string key = Keys.ActiveProfile.ToString();

            if (!PlayerPrefs.HasKey(key)) {
                Deffault();
            }

            return PlayerPrefs.GetInt(key);           
        }
        set {
            string key = Keys.ActiveProfile.ToString();

            if (value >= 0 && value < MAX_PROFILE)
            {
                PlayerPrefs.SetInt(key, value);                
            }
        }
    }

    /// <summary>
    /// Returns five entries, one per slot, with an empty string for unused slots. Checking the
    /// active key first ensures the default profile exists.
    /// </summary>
    public static string[] GetNames()
    {
        if(!PlayerPrefs.HasKey(Keys.ActiveProfile.ToString()))
        {
            Deffault();
        }  

        string[] strs = new string [MAX_PROFILE];

        for (int i = 0; i < strs.Length; i++)
        {
            if (!PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, i)))
            {                
                strs[i] = string.Empty;  
            }
            else
            {
                strs[i] = PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, i));
            }   
        }

        return strs;
    }    

    public static string GetName(int nomberProfile)
    {
        return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, nomberProfile));
    }

    /// <summary>
    /// Only the empty string fails the check.
    /// </summary>
    public static bool NameCorrect(string name)
    {
        if (name != string.Empty)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads and writes under whichever profile is currently active.
    /// </summary>
    public static string Name {
        get {
            return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, ActiveProfile));
        }
        set {
            PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, ActiveProfile), value);
        }
    }

    /// <summary>
    /// Slots without a stored name are left alone, so renaming never creates a profile.
    /// </summary>
    public static void NameRename(int nomberProfile, string newName)
    {
        if(PlayerIs(nomberProfile))
        {
            PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, nomberProfile), newName);
        }
    }

    /// <summary>
    /// A profile exists exactly when its name key exists. Delete removes that key first.
    /// </summary>
    public static bool PlayerIs(int nomber)
    {
        return PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, nomber));
    }

    /// <summary>
    /// The slot becomes active first so that the Name setter writes under it. A slot outside 0..4
    /// is rejected by ActiveProfile, and the name then goes to the profile that was already active.
    /// </summary>
    public static void CreatePlayer(string name, int nomberProfile)
    {   
        ActiveProfile = nomberProfile;
        Name = name;        
    }

    /// <summary>
    /// Returns one flag per character of the stored line, with '1' meaning unlocked. A missing line
    /// is created first, so a 3-level pack 1 yields [true, false, false].
    /// </summary>
    public static bool[] GetLevelOpenInPack(int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.LevelOpenInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultLevelOpenInPack(nomberPack, SelectLevel.LevelInPack[nomberPack]));
        }

        string value = PlayerPrefs.GetString(key);//флаги


        bool[] flags = new bool[value.Length];


        for (int i = 0; i < flags.Length; i++)
        {
            if (value[i].ToString() == "1")
	        {
                flags[i] = true;
            }
            else
            {
                flags[i] = false;
            }
        
        }

        return flags;        
    }

    /// <summary>
    /// Rewrites the line with the character at index level-1 replaced, so levels are 1-based. A
    /// level beyond the line's length leaves the line as it was, and levels above 61 are not
    /// written at all.
    /// </summary>
    public static void SetLevelOpenInPack(int level, bool flag, int nomberPack)
    {
        if (level <= SelectLevel.END_LEVEL)
        {

            string key = ActiveProfile.ToString() + "#" + Keys.LevelOpenInPack.ToString() + nomberPack;

            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetString(key, DeffaultLevelOpenInPack(nomberPack, SelectLevel.LevelInPack[nomberPack]));
            }

            string value = PlayerPrefs.GetString(key);//флаги
            string newValue = string.Empty;

            for (int i = 0; i < value.Length; i++)
            {
                if ((level - 1) != i)
                {
                    newValue += value[i];
                }
                else
                {
                    if (flag)
                    {
                        newValue += "1";
                    }
                    else
                    {
                        newValue += "0";
                    }
                }
            }

            PlayerPrefs.SetString(key, newValue);
        }
    }

    /// <summary>
    /// Only pack 1 starts with its first level unlocked; other packs start fully locked. For
    /// example, 4 levels give '1000' in pack 1 and '0000' in pack 0. For the cheat name, the line
    /// becomes all '1' and the star total is set to 333.
    /// </summary>
    static string DeffaultLevelOpenInPack(int nomberPack, int amountLevel)
    {
        string line = "0";
       
        if(nomberPack == 1)
        {
            line = "1";
        }
       
        for (int t = 1; t < amountLevel; t++)
        {
            line += "0";
        }

        if (Name == CHEATCODE)
        {
            StarsAmountPlayer = 333;
            line = Cheatcode(nomberPack);
        }


        return line;
    }

    /// <summary>
    /// Subtracting 48 turns each digit character into its number, so '3' becomes 3. A missing line
    /// is first stored as all zeros.
    /// </summary>
    public static int[] GetStarsInPack(int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.StarsInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultStarsInPack(SelectLevel.LevelInPack[nomberPack]));
        }

        string value = PlayerPrefs.GetString(key);//коля звезд
        
        
        int[] stars = new int[value.Length];
        
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = value[i] - 48;        
        }

        return stars;
    }

    /// <summary>
    /// nomberLevel is 1-based. Passing 0, or a level beyond the line, throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetStarInLevel(int nomberLevel, int nomberPack)
    {
        return GetStarsInPack(nomberPack)[nomberLevel - 1];
    }

    /// <summary>
    /// Replaces the character at index level-1 with amountStar written as text. The line keeps one
    /// character per level while amountStar is 0 to 9.
    /// </summary>
    public static void SetStarInPack(int level, int amountStar, int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.StarsInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultStarsInPack(SelectLevel.LevelInPack[nomberPack]));
        }

        string value = PlayerPrefs.GetString(key);//коля звезд
        string newValue = string.Empty;

        for (int i = 0; i < value.Length; i++)
        {
            if ((level - 1) != i)
            {
                newValue += value[i];
            }
            else
            {
                newValue += amountStar;
            }
        }

        PlayerPrefs.SetString(key, newValue);
    }

    static string DeffaultStarsInPack(int amountLevel)
    {     
        string line = string.Empty;
        for (int t = 0; t < amountLevel; t++)
        {
            line += "0";
        }
        return line;
    }

    /// <summary>
    /// Counts 's' markers and, at the nomberLevel-th one, reads the digits up to the next 's'. With
    /// the line 's12s5s', level 1 matches at the first 's' and reads '12'. Level 2 matches at the
    /// second 's' and reads '5'.
    /// </summary>
    public static int GetScoresLevel(int nomberLevel, int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.ScoresInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultScoresLine(SelectLevel.LevelInPack[nomberPack]));
        }

        string value = PlayerPrefs.GetString(key);//строка счёта

        string scoresLevel = string.Empty;
        int separatorsSeen = 0;

        for (int i = 0; i < value.Length; i++)
        {
            if (value.Substring(i, 1) == "s")
            {
                separatorsSeen++;
            }

            if (separatorsSeen == nomberLevel)
            {
                for (int s = 1; true; s++)
                {
                    if (value.Substring(i + s, 1) != "s")
                    {
                        scoresLevel += value.Substring(i + s, 1);
                    }
                    else
                    {
                        break;
                    }
                }

                break;
            }
        }

        return System.Convert.ToInt32(scoresLevel);
    }

    /// <summary>
    /// Rebuilds the whole line level by level, reading every other level's score back through
    /// GetScoresLevel. The default line is written first so those reads find entries. For example,
    /// with 3 levels, setting level 2 to 40 on 's5s0s0s' gives 's5s40s0s'.
    /// </summary>
    public static void SetScoresInLevel(int level, int scores, int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.ScoresInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultScoresLine(SelectLevel.LevelInPack[nomberPack]));
        }

        string newScore = "s";

        for (int i = 1; i <= SelectLevel.LevelInPack[nomberPack]; i++)
        {
            if (i != level)
            {
                newScore += GetScoresLevel(i, nomberPack).ToString();
            }
            else
            { 
                newScore += scores;            
            }

            newScore += "s";
        }

        PlayerPrefs.SetString(key, newScore);
    }

    /// <summary>
    /// Starts with 's' and adds '0s' per level, so 3 levels give 's0s0s0s'.
    /// </summary>
    static string DeffaultScoresLine(int amountLevel)
    {
        string line = "s";

        for (int t = 0; t < amountLevel; t++)
        {
            line += "0s";
        }

        return line;
    }

    /// <summary>
    /// Returns 0 when nothing has been stored for the pack.
    /// </summary>
    public static int GetAmountStarsInPack(int level, int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.AmountStarsInPack.ToString() + nomberPack;

        if (!PlayerPrefs.HasKey(key))
        {            
            return 0;
        }

        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Overwrites the stored per-pack total with stars.
    /// </summary>
    public static void SetAmountStarsInPack(int level, int stars, int nomberPack)
    {
        string key = ActiveProfile.ToString() + "#" + Keys.AmountStarsInPack.ToString() + nomberPack;      

        PlayerPrefs.SetInt(key, stars);
    }

    /// <summary>
    /// A missing value reads as 0, and the cheat path in DeffaultLevelOpenInPack writes this total.
    /// </summary>
    public static int StarsAmountPlayer {
        get {
            string key = ActiveProfile.ToString() + "#" + Keys.StarsAmountPlayer.ToString();

            if (!PlayerPrefs.HasKey(key)) 
            {
                return 0;
            }

            return PlayerPrefs.GetInt(key);
        }
        set {
            string key = ActiveProfile.ToString() + "#" + Keys.StarsAmountPlayer.ToString();

            PlayerPrefs.SetInt(key, value);
        }
    }

    public static int ScoresAmountPlayer{
        get {
            string key = ActiveProfile.ToString() + "#" + Keys.ScoresAmountPlayer.ToString();

            if (!PlayerPrefs.HasKey(key)) 
            {
                return 0;
            }

            return PlayerPrefs.GetInt(key);
        }
        set {
            string key = ActiveProfile.ToString() + "#" + Keys.ScoresAmountPlayer.ToString();
            PlayerPrefs.SetInt(key, value);
        }
    }

    /// <summary>
    /// Removes the name, the star total, the score total and the four per-pack keys for packs 0 to MAX_PACK. If the
    /// deleted profile was active, the first slot that still has a name becomes active. With no
    /// named slot left, the active number stays as it was.
    /// </summary>
    public static void Delete(int nomberProfile)
    {
        if (PlayerIs(nomberProfile))
        {
            PlayerPrefs.DeleteKey(GetKeyName(Keys.PlayerName, nomberProfile));

            string key = nomberProfile + "#" + Keys.StarsAmountPlayer.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }

            key = nomberProfile + "#" + Keys.ScoresAmountPlayer.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }

            for (int i = 0; i <= MAX_PACK; i++)
            {
                key = nomberProfile + "#" + Keys.LevelOpenInPack.ToString() + i;
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }

                key = nomberProfile + "#" + Keys.StarsInPack.ToString() + i;
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }

                key = nomberProfile + "#" + Keys.ScoresInPack.ToString() + i;
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }

                key = nomberProfile + "#" + Keys.AmountStarsInPack.ToString() + i;
                if (PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }
            }

            if (ActiveProfile == nomberProfile)
            {
                string[] names = GetNames();

                for (int i = 0; i < MAX_PROFILE; i++)
                {
                    if (names[i] != string.Empty)
                    {
                        ActiveProfile = i;
                        break;
                    }
                }

            }
        }
    }

    //вспомогательные===
    static string Cheatcode(int nomberPack)
    {

        // Produces one '1' per level of the pack, so every level reads as unlocked.
        string line = "1";
        
        for (int t = 1; t <SelectLevel.LevelInPack[nomberPack]; t++)
        {
                line += "1";
        }
        return line;
    }

    #endregion
}
