/*
 * Keeps one saved copy of the global RenderSettings in static fields and restores it, and lets
 * each instance apply its own overrides. ResetDefaultRenderSettings does nothing until
 * SaveDefaultRenderSettings has run at least once. SetSpecialRenderSettings writes only values
 * that are non-zero or non-null, so zero means "leave the current setting".
 */
using UnityEngine;

public class RenderSettingsManager : MonoBehaviour {
	public static bool defaultRenderSettingsSet = false;
	/// <summary>
	/// These static fields hold one snapshot that is shared by every instance.
	/// </summary>
	static Color defaultAmbientLight = new Color(0,0,0,0);
	static float defaultFlareStrength = 0;
	static Color defaultFogColor = new Color(0,0,0,0);
	static float defaultFogDensity = 0;
	static float defaultFogEndDistance = 0;
	static float defaultFogStartDistance = 0;
	static float defaultHaloStrength = 0;
	static Material defaultSkyBox = null;
	
	public static void SaveDefaultRenderSettings()
	{
		defaultRenderSettingsSet = true;
		defaultAmbientLight = RenderSettings.ambientLight;
		defaultFlareStrength = RenderSettings.flareStrength;
		defaultFogColor = RenderSettings.fogColor;
		defaultFogDensity = RenderSettings.fogDensity;
		defaultFogEndDistance = RenderSettings.fogEndDistance;
		defaultFogStartDistance = RenderSettings.fogStartDistance;
		defaultHaloStrength = RenderSettings.haloStrength;
		defaultSkyBox = RenderSettings.skybox;
	}
	
	public static void ResetDefaultRenderSettings()
	{
		if(defaultRenderSettingsSet)
		{
			RenderSettings.ambientLight = defaultAmbientLight;
			RenderSettings.flareStrength = defaultFlareStrength;
			RenderSettings.fogColor = defaultFogColor;
			RenderSettings.fogDensity = defaultFogDensity;
			RenderSettings.fogEndDistance = defaultFogEndDistance;
			RenderSettings.fogStartDistance = defaultFogStartDistance;
			RenderSettings.haloStrength = defaultHaloStrength;
			RenderSettings.skybox = defaultSkyBox;
		}
	}
	
	/// <summary>
	/// Values set per instance; a zero colour, a zero number or a null skybox keeps the current
	/// global setting.
	/// </summary>
	public Color ambientLight = new Color(0,0,0,0);
	public float flareStrength = 0;
	public Color fogColor = new Color(0,0,0,0);
	public float fogDensity = 0;
	public float fogEndDistance = 0;
	public float fogStartDistance = 0;
	public float haloStrength = 0;
	public Material skyBox = null;
	
	public void SetSpecialRenderSettings()
	{
		// Colours are checked component by component: black with alpha 1 is applied, but fully
		// transparent black cannot be set this way.
		if(ambientLight.r != 0 || ambientLight.g != 0 || ambientLight.b != 0 || ambientLight.a != 0)
			RenderSettings.ambientLight = ambientLight;
		
		if(flareStrength != 0)
			RenderSettings.flareStrength = flareStrength;
		
		if(fogColor.r != 0 || fogColor.g != 0 || fogColor.b != 0 || fogColor.a != 0)
			RenderSettings.fogColor = fogColor;
		
		if(fogDensity != 0)
			RenderSettings.fogDensity = fogDensity;
		
		if(fogEndDistance != 0)
			RenderSettings.fogEndDistance = fogEndDistance;
		
		// A fog start of exactly 0 can never be applied, so the existing value stays.
		if(fogStartDistance != 0)
			RenderSettings.fogStartDistance = fogStartDistance;
		
		if(haloStrength != 0)
			RenderSettings.haloStrength = haloStrength;
		
		if(skyBox != null)
			RenderSettings.skybox = skyBox;
	}
}
