/*
 * Debug page registered as "Resource Manager" that adds coins, gems or lives through the resource
 * and life manager singletons.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class ResourceManagerConsole : BaseConsole
{

    void Awake()
    {
        RegisterConsole("Resource Manager", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Resource Manager", GameConsole.guiStyle);
        GUILayout.Space(20); // Apply spacing

        if (GUILayout.Button("Add coins 5", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			// Each resource button calls saveResources directly after addResourceValue, so the
			// grant and the save happen in the same click.
			Singleton<ResourceManager>.instance.addResourceValue("coinCount",5);
			Singleton<ResourceManager>.instance.saveResources();
		}

        GUILayout.Space(20); // Apply spacing
        if (GUILayout.Button("Add coins 50", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			Singleton<ResourceManager>.instance.addResourceValue("coinCount",50);
			Singleton<ResourceManager>.instance.saveResources();
		}
		
		// The gem buttons target the totalGemCount resource, while the coin buttons target
		// coinCount.
		if (GUILayout.Button("Add gems 50000", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			Singleton<ResourceManager>.instance.addResourceValue("totalGemCount",50000);
			Singleton<ResourceManager>.instance.saveResources();
		}

        GUILayout.Space(20); // Apply spacing
		if (GUILayout.Button("Add gems 250000", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			Singleton<ResourceManager>.instance.addResourceValue("totalGemCount",250000);
			Singleton<ResourceManager>.instance.saveResources();
		}


        #region life
        // Lives change through LifeManager in steps of one, and no save call is made in this page.
        if (GUILayout.Button("Add Life", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            Singleton<LifeManager>.instance.AddLife(1);
        }
        if (GUILayout.Button("Sub Life", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            Singleton<LifeManager>.instance.SubLife(1);
        }
        #endregion
    }
}
