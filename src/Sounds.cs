/*
 * One asset holds the AudioMixer and SoundEffect references for the game's mechanics, with Header
 * attributes grouping them into Inspector sections.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(menuName = "WokSimConfig/Sounds")]
public class Sounds : ScriptableObject
{
	/// <summary>
	/// Headers only label fields in the Inspector; they do not change serialization.
	/// </summary>
	[Header("Sound settings")]
	public AudioMixer mixer;

	[Header("UI")]
	public SoundEffect TestSound;
	[Header("Sprinkle")]
	public SoundEffect spawnSprinkle;
	public SoundEffect collideSprinkle;
	public SoundEffect noSprinkles;
	public SoundEffect startDecorate;
	public SoundEffect stopDecorate;

	[Header("Cut")]
	public SoundEffect grateFood;
	[Header("Slice")]
	public SoundEffect cutInit;
	public SoundEffect sliceHit;
	public SoundEffect cutBaseSfx;
	public SoundEffect sliceLoop;
	public SoundEffect SquamaDismiss;
	public SoundEffect SquamaAddon;

	[Header("Extrude")]
	public SoundEffect extrudeLoop;
	public SoundEffect extrudeInit;
	public SoundEffect extrudeTubeInit;
	public SoundEffect extrudeStop;

	[Header("Noodles")]
	public SoundEffect noodleExtrudeLoop;
	/// <summary>
	/// Field names act as serialized keys, so renaming one such as noodleextrudeInit loses its
	/// assigned value unless FormerlySerializedAs is added.
	/// </summary>
	public SoundEffect noodleextrudeInit;
	public SoundEffect noodleextrudeStop;
	public SoundEffect noodleBoxLand;
	public SoundEffect noodleDishLand;
	public SoundEffect trayLand;

	[Header("Kettle")]
	public SoundEffect fillSoupBowl;

	[Header("Roll")]
	public SoundEffect rollDown;
	public SoundEffect rollUp;
	public SoundEffect rollFeedback;
	public SoundEffect rollBad;
	public SoundEffect rollPin;
	public SoundEffect rollCockroach;
	public SoundEffect rollDefaultAddon;

	/// <summary>
	/// No header comes before these fields, so the chopstick sounds appear under Roll in the
	/// Inspector.
	/// </summary>
	public SoundEffect chopsticksPickup;
	public SoundEffect chopsticksPlace;

	[Header("Phase Mechanics")]
	public SoundEffect updateCash;
	public SoundEffect pressStart;

	/// <summary>
	/// The emoji and click sounds have no header of their own, so they appear under Phase
	/// Mechanics.
	/// </summary>
	public SoundEffect emojiSpawn;
	public SoundEffect positiveEmoji;
	public SoundEffect negativeEmoji;
	public SoundEffect emojiBurst;

	public SoundEffect clickUp;
	public SoundEffect clickDown;
	[Header("Plates")]
	public SoundEffect switchPlate;
	/// <summary>
	/// The whoosh, landing and curtain sounds also have no header, so they stay under Plates.
	/// </summary>
	public SoundEffect whooshSlow;
	public SoundEffect whooshFast;
	public SoundEffect whooshMedium;

	public SoundEffect sauceLand;
	public SoundEffect tipJarLand;

	public SoundEffect landRoll;
	public SoundEffect landSlice;
	public SoundEffect curtainOpen;

	[Header("Start Phase")]
	public SoundEffect startRoll;
	public SoundEffect startNoodles;
	public SoundEffect startSlice;
	public SoundEffect startNigiri;

	[Header("Default Knife Sounds")]
	public SoundEffect cutDefault;
	public SoundEffect knockDefault;

	/// <summary>
	/// Nothing separates the named knife sounds from the defaults, so they all appear under Default
	/// Knife Sounds.
	/// </summary>
	public SoundEffect hunterCut;
	public SoundEffect katanaCut;
	public SoundEffect handCut;
	public SoundEffect guillotineCut;
	public SoundEffect chainsawCut;
}
