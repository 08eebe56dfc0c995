// Replacement for the lzma (7-Zip) plug-in: doDecompress7zip extracts a .7z archive for real, handing on to the SharpCompress package.
using System;
using System.IO;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;

/// <summary>
/// The plug-in's static entry, in the global namespace as the plug-in has it. The return codes are
/// the plug-in's: 1 success, negative a failure (callers wait while it is 0).
/// </summary>
public class lzma
{
	public const int Success = 1;
	public const int FileNotFound = -1;
	public const int ArchiveError = -2;
	public const int WriteError = -3;

	/// <summary>
	/// Extracts every file of the archive at filePath (or in FileBuffer when one is given) into
	/// exctractionPath. fullPaths keeps the folders stored in the archive, otherwise each file is
	/// written straight into exctractionPath. progress[0], when given, counts the files written.
	/// largeFiles only chose the plug-in's buffering and changes nothing here.
	/// </summary>
	public static int doDecompress7zip(string filePath, string exctractionPath, bool fullPaths = false, bool largeFiles = false, int[] progress = null, byte[] FileBuffer = null)
	{
		if (FileBuffer == null && !File.Exists(filePath)) return FileNotFound;

		try
		{
			Directory.CreateDirectory(exctractionPath);
		}
		catch (Exception)
		{
			return WriteError;
		}

		Stream input = null;
		try
		{
			input = FileBuffer != null ? (Stream)new MemoryStream(FileBuffer, false) : File.OpenRead(filePath);
			using (var archive = SevenZipArchive.Open(input, null))
			{
				var options = new ExtractionOptions { ExtractFullPath = fullPaths, Overwrite = true };
				foreach (var entry in archive.Entries)
				{
					if (entry.IsDirectory)
					{
						if (fullPaths) Directory.CreateDirectory(Path.Combine(exctractionPath, entry.Key));
						continue;
					}
					try
					{
						entry.WriteToDirectory(exctractionPath, options);
					}
					catch (IOException)
					{
						return WriteError;
					}
					catch (UnauthorizedAccessException)
					{
						return WriteError;
					}
					if (progress != null && progress.Length > 0) progress[0]++;
				}
			}
			return Success;
		}
		catch (Exception)
		{
			return ArchiveError;
		}
		finally
		{
			if (input != null) input.Dispose();
		}
	}
}
