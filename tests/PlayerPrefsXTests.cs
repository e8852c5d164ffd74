/*
 * Checks PlayerPrefsX over PlayerPrefs: each array is kept as a single string, with int arrays
 * joined by "|". Getters give a default-filled or empty array when the key is absent, and setters
 * given no elements return false and write nothing.
 */
using UnityEngine;
using Xunit;

public class PlayerPrefsXTests
{
	[Fact]
	public void ArraysRoundTripAsOneString()
	{
		using var play = new Play();
		Assert.True(PlayerPrefsX.SetIntArray("ints", 3, 5, 7));
		Assert.Equal("3|5|7", PlayerPrefs.GetString("ints"));
		Assert.Equal(new[] { 3, 5, 7 }, PlayerPrefsX.GetIntArray("ints"));
		PlayerPrefsX.SetFloatArray("floats", 0.5f, -2f);
		Assert.Equal(new[] { 0.5f, -2f }, PlayerPrefsX.GetFloatArray("floats"));
		PlayerPrefsX.SetBoolArray("bools", true, false);
		Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("bools"));
		PlayerPrefsX.SetStringArray("strings", "a b", "c");
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsX.GetStringArray("strings"));
		// Strings can take a separator character, which has to be passed again when reading.
		PlayerPrefsX.SetStringArray("pipes", '|', "a", "b");
		Assert.Equal(new[] { "a", "b" }, PlayerPrefsX.GetStringArray("pipes", '|'));
		PlayerPrefsX.SetVector3("v", new Vector3(1, 2, 3));
		var v = PlayerPrefsX.GetVector3("v");
		Assert.Equal((1f, 2f, 3f), (v.x, v.y, v.z));
	}

	[Fact]
	public void DefaultsWhenAbsentAndEmptyArraysRefused()
	{
		using var play = new Play();
		// The last two arguments are the default value and the count: 4 repeated twice gives {4,
		// 4}.
		Assert.Equal(new[] { 4, 4 }, PlayerPrefsX.GetIntArray("none", 4, 2));
		Assert.Equal(new[] { 1.5f }, PlayerPrefsX.GetFloatArray("none", 1.5f, 1));
		Assert.Equal(new[] { true, true, true }, PlayerPrefsX.GetBoolArray("none", true, 3));
		Assert.Equal(new[] { "x" }, PlayerPrefsX.GetStringArray("none", "x", 1));
		Assert.Empty(PlayerPrefsX.GetIntArray("none"));
		Assert.Equal(0f, PlayerPrefsX.GetVector3("none").x);
		PlayerPrefsX.SetFloatArray("short", 1f, 2f);
		// A two-element array read as a Vector3 gives 0 for y, although its second stored value is
		// 2.
		Assert.Equal(0f, PlayerPrefsX.GetVector3("short").y);

		PlayerPrefsX.SetIntArray("kept", 1, 2);
		Assert.False(PlayerPrefsX.SetIntArray("kept"));
		Assert.False(PlayerPrefsX.SetBoolArray("kept"));
		Assert.False(PlayerPrefsX.SetFloatArray("kept"));
		Assert.False(PlayerPrefsX.SetStringArray("kept"));
		// The refused empty set left {1, 2} in place, so the default 0 and the count 5 are
		// ignored.
		Assert.Equal(new[] { 1, 2 }, PlayerPrefsX.GetIntArray("kept", 0, 5));
		Assert.False(PlayerPrefs.HasKey("empty") || PlayerPrefsX.SetIntArray("empty") || PlayerPrefs.HasKey("empty"));
	}
}
