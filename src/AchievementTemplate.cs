/*
 * Declares the abstract members an achievement component must implement: progress updates,
 * description, progress, tier and prize text, claiming, tier checks, and building the
 * AchievementElements bundle for display.
 */
using UnityEngine;

public abstract class AchievementTemplate : MonoBehaviour {

    public abstract void UpdateAchievementProgress(int value);
    public abstract string GetAchievementDescription();
    public abstract string GetAchievementProgress();
    public abstract string ReturnDollarPrize();
    public abstract string ReturnGoldPrize();
    public abstract void ClaimAchievementPrize();
    public abstract string ReturnAchievementTier();
    public abstract AchievementElements UpdateCanvasElements();
    public abstract void CheckForNewTiers();

}
