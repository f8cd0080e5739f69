/*
 * Serializable holder for sound and music volume, each starting at 0.5.
 */
using System;

[Serializable]
public class GameConfigurations
{
	public float soundVolume = 0.5f;
	public float musicVolume = 0.5f;
}
