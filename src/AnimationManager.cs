/*
 * Caches four animation prefabs loaded from Resources on first access and spawns copies of them
 * under a given parent. Each property loads its prefab once and returns the cached object
 * afterwards. Animate takes one of these prefabs, instantiates it at a world position, parents it,
 * scales it through Utils.autoScale, and shifts it by -1 on the local z axis.
 */
using UnityEngine;

public static class AnimationManager
{
    private static GameObject mixieEatingAnimation;
    private static GameObject standardMergeAnimation;
    private static GameObject specialRemoveTileAnim;
    private static GameObject wildCardAnimation=null;

    /// <summary>
    /// If the load returns null, the field stays null, so the next access tries the load again.
    /// </summary>
    public static GameObject WildcardAnimation
    {
        get
        {
            if (wildCardAnimation == null)
            {
                wildCardAnimation = (GameObject)Resources.Load("Animations/wildCardAnimGO");
            }
            return wildCardAnimation;
        }
    }

    public static GameObject MixieEatingAnimation
    {
        get
        {
            if(mixieEatingAnimation == null)
            {
                mixieEatingAnimation = (GameObject)Resources.Load("Animations/mixieEatingAnimGO");
            }
            return mixieEatingAnimation;
        }
    }

    public static GameObject StandardMergeAnimation
    {
        get
        {
            if(standardMergeAnimation == null)
            {
                standardMergeAnimation = (GameObject)Resources.Load("Animations/standardMergeAnimGO");
            }
            return standardMergeAnimation;
        }
    }

    public static GameObject SpecialRemoveTileAnim
    {
        get
        {
            if(specialRemoveTileAnim == null)
            {
                specialRemoveTileAnim = (GameObject)Resources.Load("Animations/specialRemoveTileAnimGO");
            }
            return specialRemoveTileAnim;
        }
    }

    /// <summary>
    /// Any exception from instantiating, parenting or scaling is caught and logged, so a null
    /// prefab or parent produces no effect but does not stop the caller.
    /// </summary>
    public static void Animate(Vector3 animatorPosition, GameObject animation, GameObject objectToChildUnder)
    {
        try 
        {
            GameObject effect = (GameObject)GameObject.Instantiate(animation, animatorPosition, Quaternion.identity);
            effect.transform.parent = objectToChildUnder.transform;
            Utils.autoScale(effect);
            // Applied after parenting and scaling, so the -1 is in the parent's local space and
            // adds to whatever local z the instance got from its world position.
            effect.transform.localPosition += new Vector3(0, 0, -1);
        }
        catch(System.Exception e)
        {
            Debug.Log(string.Format("Anim Init Error: {0}", e.ToString()));
        }
    }
}
