/*
 * Holds the gold earned as a public counter that starts at zero.
 */
using UnityEngine;

public class RewardPot
{
    #region PUBLIC MEMBERS
    public int goldEarned;
    #endregion

    #region CONSTRUCTORS/DESTRUCTORS
    public RewardPot()
    {
    }
    #endregion
}
