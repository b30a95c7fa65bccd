/*
 * Debug page for achievements: it registers with the GameConsole on the same object, and each
 * button pushes every active achievement's current value to a set point through the achievement
 * manager singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class AchievementConsole : BaseConsole
{
    void Awake()
    {
        RegisterConsole("AchievementManager", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Achievement Console");
        GUILayout.Space(20); // Apply spacing

        // Leaves each active achievement one step short of completion; for example, an endValue of
        // 10 gives a currentValue of 9.
        if (GUILayout.Button("Set currentValue to endValue - 1", GameConsole.buttonStyle))
        {
            List<cAchievement> achievements = Singleton<AchievementManager>.instance.getActiveAchievements();

            foreach (cAchievement ach in achievements)
            {
                Singleton<AchievementManager>.instance.setCurrentValue(ach.identifier, ach.endValue - 1);
            }
        }

        GUILayout.Space(20); // Apply spacing

        // Sets currentValue equal to endValue for each active achievement.
        if (GUILayout.Button("Solve active Achievements", GameConsole.buttonStyle))
        {
            List<cAchievement> achievements = Singleton<AchievementManager>.instance.getActiveAchievements();

            foreach (cAchievement ach in achievements)
            {
                Singleton<AchievementManager>.instance.setCurrentValue(ach.identifier, ach.endValue);
            }
        }

        GUILayout.Space(20); // Apply spacing

    }
}
