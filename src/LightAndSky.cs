/*
 * A serializable bundle of a named light, a skybox, fog colour and ambient colour.
 */
using UnityEngine;

[System.Serializable]
public class LightAndSky {
	public string m_Name;
	public Light m_Light;
	public Material m_Skybox;
	public Color m_FogColor;
	public Color m_AmbientLight;
}
