/*
 * Holds the list of mixies. When enabled, it copies each entry's earned and viewed flags from
 * SaveManager by mixieType.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MixieManager : ScriptableObject
{
    //Save Part
    [SerializeField]
    public List<MixieInfo> mixieList = null;

    public static string MixiesAssetPath = "UI/MixieManagerBase";

    void OnEnable()
    {
        // A null list becomes empty, so the loop below does nothing.
        if (mixieList == null)
        {
            mixieList = new List<MixieInfo>(0);
        }

        for (int i = 0; i < mixieList.Count; i++)
        {
            mixieList[i].mixieEarned = SaveManager.Instance.MixieEarnedCheck(mixieList[i].mixieType);
            mixieList[i].mixieViewed = SaveManager.Instance.MixieViewedCheck(mixieList[i].mixieType);
        }
    }
}
