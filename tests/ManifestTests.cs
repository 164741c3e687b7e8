/*
 * Runs the manifest tool in fresh temporary directories and checks the game.manifest rows it
 * writes: which files are listed, how names are built, and reading a held-open file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class ManifestTests
{
	/// <summary>
	/// Files ending y.dat get "yo\n", others "hi\n" (3 bytes each); rows join each element's
	/// attributes, sorted ordinally so the tool's output order doesn't matter.
	/// </summary>
	static string[] Run (string dir, params string[] files)
	{
		foreach (string f in files) {
			Directory.CreateDirectory (Path.GetDirectoryName (Path.Combine (dir, f)));
			File.WriteAllText (Path.Combine (dir, f), f.EndsWith ("y.dat") ? "yo\n" : "hi\n");
		}
		Environment.CurrentDirectory = dir;
		new Manifest.Manifest ();
		return XDocument.Load (Path.Combine (dir, "game.manifest")).Root.Elements ()
			.Select (e => string.Join (" ", e.Attributes ()))
			.OrderBy (s => s, StringComparer.Ordinal).ToArray ();
	}

	static string NewDir (string path)
	{
		return Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString (), path);
	}

	[Fact]
	public void ListsEveryFileButTheToolsOwn ()
	{
		// Only the two data files remain; the tool's own binaries, config, manifest and version
		// files are skipped.
		string[] rows = Run (NewDir ("a/b/c"), "x.dat", "sub/y.dat", "Tool.exe", "Tool.pdb", "Tool.exe.config",
			"game.manifest", "version.txt", "gameHallVersion.xml");
		Assert.Equal (new[] {
			"name=\"b/c/sub/y.dat\" md5=\"f6255bb01c648fe967714d52a89e8e9c\" size=\"3\"",
			"name=\"b/c/x.dat\" md5=\"764efa883dda1e11db47671c4a3bbd9e\" size=\"3\"" }, rows);
	}

	[Fact]
	public void NamesComeFromTheFileAndTheLeadingPrefix ()
	{
		string dir = NewDir ("version/b/c");
		// Prefix is the temp path above b/c without its leading slash; h.txt shows it is stripped
		// only at the start.
		string prefix = Path.GetDirectoryName (Path.GetDirectoryName (dir)).TrimStart ('/');
		string[] rows = Run (dir, "version/f.txt", "data.config/g.txt", "d/" + prefix + "/h.txt");
		Assert.Equal (new[] { "name=\"b/c/d/" + prefix + "/h.txt\"", "name=\"b/c/data.config/g.txt\"", "name=\"b/c/version/f.txt\"" },
			rows.Select (r => r.Split (' ')[0]));
	}

	[Fact]
	public void ReadsAFileThatIsHeldOpen ()
	{
		string dir = NewDir ("a");
		Run (dir, "x.dat");
		// This Run adds no files, so the single row is x.dat, read while this handle holds it
		// open.
		using (File.OpenRead (Path.Combine (dir, "x.dat")))
			Assert.Single (Run (dir));
	}
}
