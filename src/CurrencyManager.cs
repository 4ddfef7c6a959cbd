/*
 * Keeps the geode balance in memory and mirrors every change to a file key through ES2. The
 * constructor loads the stored value or creates it as zero, so the key exists before GiveGeodes or
 * SpendGeodes run. Both methods write the in-memory total back and throw if the key has
 * disappeared.
 */
using UnityEngine;

public class CurrencyManager 
{
    private const string GEODES = "GEODES";

    /// <summary>
    /// Each save is written from this in-memory value; the file is overwritten from it rather than
    /// reread.
    /// </summary>
    private int _geodes;

    public CurrencyManager()
    {
        ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
        if(ES2.Exists(GEODES, settings))
        {
            _geodes = ES2.Load<int>(GEODES, settings);
        }
        else
        {
            _geodes = 0;
            ES2.Save(_geodes, GEODES, settings);
        }
    }

    public int Geodes
    {
        get { return _geodes; }
    }

    /// <summary>
    /// Never returns false: it either returns true after saving or throws.
    /// </summary>
    public bool GiveGeodes(int addThisManyGeodes)
    {
        bool wasItSuccessful = false;
        ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
        //make sure the location of the geode file is still valid
        if (ES2.Exists(GEODES, settings))
        {
            _geodes = _geodes + addThisManyGeodes;
            ES2.Save(_geodes, GEODES, settings);
            wasItSuccessful = true;
        }
        else 
        {
            throw new System.Exception("Something is wrong with the in-game currency!!!");
        }
        return wasItSuccessful;
    }

    /// <summary>
    /// With 10 geodes, spending 15 returns false and changes nothing, without touching the file;
    /// spending 10 leaves 0, saves, and returns true.
    /// </summary>
    public bool SpendGeodes(int spendThisManyGeodes)
    {
        bool wasItSuccessful = false;
        ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
        //only spend the geodes if you have enough
        if (Geodes >= spendThisManyGeodes)
        {
            //make sure the location of the geode file is still valid
            if (ES2.Exists(GEODES, settings))
            {
                _geodes = _geodes - spendThisManyGeodes;
                ES2.Save(_geodes, GEODES, settings);
                wasItSuccessful = true;
            }
            else
            {
                throw new System.Exception("Something is wrong with the in-game currency!!!");
            }
        }
        return wasItSuccessful;
        
    }




}
