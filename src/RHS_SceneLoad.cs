/*
 * Builds a level's scenery from a 1-based index. It spawns the prefab RHS/Scene/Scene<index>,
 * takes the matching skybox and far lightmap from the 0-based inspector arrays, then sets that
 * level's fog and ambient light. Index 1 uses element 0 of each array, so each array needs at
 * least index elements. Nothing is loaded when no lightmap textures are assigned.
 */
using System;
using UnityEngine;

public class RHS_SceneLoad : MonoBehaviour
{
    public Material[] SkyboxMaterials;//0~4
    public Texture2D[] LightmapMaterials;//0~4
    private GameObject SceneObject = null;

    public void LoadScene(int index)
    {
        if (LightmapMaterials.Length == 0)
            return;
        SceneObject = RHS_GlobalProcess.CreatSceneObject("RHS/Scene/Scene" + (index), Vector3.zero, Quaternion.identity);
        SceneObject.name = "RHS_GameScene";

        if (SkyboxMaterials.Length != 0)
        {
            RenderSettings.skybox = SkyboxMaterials[index-1];
        }
        LightmapSettings.lightmapsMode = LightmapsMode.Single;
        // The array is edited and then assigned back, because changing the returned array alone
        // does not apply it; slot 0 must already exist.
        LightmapData[] lightmaps = LightmapSettings.lightmaps;
        lightmaps[0].lightmapFar = LightmapMaterials[index-1];
        LightmapSettings.lightmaps = lightmaps;

        // An index other than 1 to 5 leaves the fog and ambient settings of the previous level in
        // place.
        if (index == 1)
        {
            RenderSettings.fogColor = Color256(255, 215, 177, 255);
            RenderSettings.fogMode = FogMode.Linear;
            // In Linear mode Unity ignores fogDensity; the start and end distances alone set the
            // fog ramp, here from 0 to 300 units.
            RenderSettings.fogDensity = 0.02f;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 300f;
            RenderSettings.ambientLight = this.Color256(207, 173, 173, 255);
        }
        else if (index == 2)
        {
            RenderSettings.fogColor = Color256(232, 139, 52, 255);
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 300f;
            RenderSettings.ambientLight = this.Color256(163, 128, 171, 255);
        }
        else if (index == 3)
        {
            RenderSettings.fogColor = Color256(73, 79, 120, 255);
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 500f;
            RenderSettings.ambientLight = this.Color256(112, 78, 100, 255);
        }
        else if (index == 4)
        {
            RenderSettings.fogColor = Color256(48, 63, 78, 255);
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 400f;
            RenderSettings.ambientLight = this.Color256(126, 96, 129, 255);
        }
        else if (index == 5)
        {
            RenderSettings.fogColor = Color256(185, 208, 255, 255);
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogDensity = 0.02f;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 300f;
            RenderSettings.ambientLight = this.Color256(255, 255, 255, 255);
        }
        // Runs last and turns fog off, so the fog values above are stored but not rendered unless
        // fog is switched on again later.
        initQualityForPlatform();
    }

    public void initQualityForPlatform()
    {
        RenderSettings.fog = false;
    }
    /// <summary>
    /// Converts 0–255 channels to Unity's 0–1 floats; for example (255, 215, 177, 255) gives about
    /// (1, 0.84, 0.69, 1).
    /// </summary>
    private Color Color256(int r, int g, int b, int a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
