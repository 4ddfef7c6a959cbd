using UnityEngine;

public class UnlockAllMixiesButton : MonoBehaviour 
{
    public void ClickUnlockAllMixiesButton()
    {
        //loops through the list of mixies and sets them to earned and saves off the state.
        for (int i = 0; i < MasterMixieManager.thisMixieManager.mixieList.Count; i++)
        {
            MasterMixieManager.thisMixieManager.mixieList[i].mixieEarned = true;
            SaveManager.Instance.SetMixieEarned(MasterMixieManager.thisMixieManager.mixieList[i].mixieType, true);
        }
    }
}
