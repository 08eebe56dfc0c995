/*
 * Runs startup. Start sets the frame rate and creates the Init iterator, and Update advances that
 * iterator each frame. When the iterator ends, Update sets completed and loads the Title scene
 * asynchronously. Init moves files from the temporary cache path to their target locations and
 * cleans downloaded images.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using System.IO;

public class Initialize : MonoBehaviour
{
	IEnumerator enumerator;

	/// <summary>
	/// Set once Init has run to its end, so a later return (from maintenance) goes to Title.
	/// </summary>
	public static bool completed = false;

	void Start()
	{
			Nordatro.Setting.SetFPS(30);

		enumerator = Init();
	}

	void Update()
	{
		if (enumerator != null && !enumerator.MoveNext())
		{
			enumerator = null;
			completed = true;
			Application.LoadLevelAsync("Title");
		}
	}

	IEnumerator Init()
	{
		// Init does all its work on the first MoveNext, so Title is requested on the first Update
		// frame.
		MoveAssetDirectory();
		AssetLoad.Downloader.CleanImages();
		Crittercism();
		yield break;
	}

	void Crittercism()
	{
	}

	void MoveAssetDirectory()
	{
		string source = Path.Combine(Application.temporaryCachePath, "assets");
		string target = MakenConfig.Asset.Directory;

		// Each move happens only when the source exists and the target does not, so existing data
		// is never overwritten and a second run does nothing.
		if (Directory.Exists(source) && !Directory.Exists(target))
		{
			Directory.Move(source, target);
		}

		source = Path.Combine(Application.temporaryCachePath, "version.dat");
		target = Nordatro.VersionData.filePath;

		if (File.Exists(source) && !File.Exists(target))
		{
			File.Move(source, target);
		}

		source = Path.Combine(Application.temporaryCachePath, "difficulty.dat");
		target = Nordatro.DifficultyData.filePath;
		if (File.Exists(source) && !File.Exists(target))
		{
			File.Move(source, target);
		}
	}
}
