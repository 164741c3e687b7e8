/*
 * Walks every file under the working directory, hashes each with MD5 and records its size, then
 * writes the results as an XML manifest into that same directory. The Manifest constructor drives
 * the whole run. It lists the files, has CreateFileInfo fill a dictionary of FileData entries
 * keyed by name, and only then calls WriteToLocal to serialize that dictionary. Entry names are
 * relative paths with forward slashes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
namespace Manifest
{
  public class FileData
  {
    private string fileName;
    private string md5;
    private long fileSize;

    public string Name
    {
      get
      {
        return this.fileName;
      }
      set
      {
        this.fileName = value;
      }
    }

    public string MD5
    {
      get
      {
        return this.md5;
      }
      set
      {
        this.md5 = value;
      }
    }

    public long Size
    {
      get
      {
        return this.fileSize;
      }
      set
      {
        this.fileSize = value;
      }
    }
  }
  public class Manifest
  {
    private Dictionary<string, FileData> fileDic = new Dictionary<string, FileData>();

		public Manifest()
		{
			string currentDirectory = Environment.CurrentDirectory;
			Console.WriteLine ("搜索目录："+currentDirectory.Replace ("\\","/"));
			string[] files = Directory.GetFiles (currentDirectory, "*", SearchOption.AllDirectories);
			Console.WriteLine ("检索到文件数量："+files.Length);
			Console.WriteLine ("开始计算文件MD5及文件大小");
			// Names are made relative to two levels above the working directory. For /a/b/c the
			// parent is /a/b and the prefix passed below is /a/, so /a/b/c/x.png is recorded as
			// b/c/x.png.
			string parentDirectory = currentDirectory.Substring (0, currentDirectory.LastIndexOf (Path.DirectorySeparatorChar));
			this.CreateFileInfo (files,parentDirectory.Substring(0,parentDirectory.LastIndexOf(Path.DirectorySeparatorChar))+Path.DirectorySeparatorChar);
			this.WriteToLocal (currentDirectory);
		}

		private void WriteToLocal(string currentDir)
		{
			XmlDocument xmlDocument = new XmlDocument ();
			XmlNode newChild = xmlDocument.CreateXmlDeclaration ("1.0", "utf-8", "");
			xmlDocument.AppendChild (newChild);
			XmlElement xmlElement = xmlDocument.CreateElement ("root");
			xmlDocument.AppendChild (xmlElement);
			foreach (FileData current in this.fileDic.Values) {
				XmlElement xmlElement2 = xmlDocument.CreateElement ("file");
				xmlElement2.SetAttribute ("name", current.Name);
				xmlElement2.SetAttribute ("md5", current.MD5);
				xmlElement2.SetAttribute ("size", current.Size.ToString ());
				xmlElement.AppendChild (xmlElement2);
			}
			// The manifest is saved inside the scanned directory, so CreateFileInfo skips names
			// containing .manifest and a rerun does not hash its own earlier output.
			xmlDocument.Save (Path.Combine (currentDir, "game.manifest"));
			Console.WriteLine ("已将文件保存到 " + currentDir.Replace ("\\", "/") + "/game.manifest");
		}

		private void CreateFileInfo(string[] files,string prefix)
		{
			for (int i = 0; i < files.Length; i++) {
				string filePath = files [i];
				string name = Path.GetFileName (filePath);
				// This is a case-sensitive substring match anywhere in the file name, so names
				// such as data.exe.bak or myversion.txt are skipped as well.
				if (name.IndexOf (".exe") == -1 && name.IndexOf (".pdb") == -1 && name.IndexOf (".config") == -1 && name.IndexOf (".manifest") == -1 && name.IndexOf ("version") == -1 && name.IndexOf ("gameHallVersion") == -1) {
					FileStream fileStream = new FileStream (filePath, FileMode.Open, FileAccess.Read);
					long length = fileStream.Length;
					MD5 md5 = new MD5CryptoServiceProvider ();
					byte[] hash = md5.ComputeHash (fileStream);
					fileStream.Close ();
					StringBuilder stringBuilder = new StringBuilder ();
					for (int j = 0; j < hash.Length; j++) {
						// Two lowercase hex digits per byte give a 32-character MD5 string.
						stringBuilder.Append (hash [j].ToString ("x2"));
					}
					FileData fileData = new FileData ();
					fileData.MD5 = stringBuilder.ToString ();
					// Every listed path begins with the prefix, so cutting off its length leaves
					// only the relative part.
					fileData.Name = filePath.Substring (prefix.Length).Replace ("\\", "/");
					fileData.Size = length;
					this.fileDic.Add (fileData.Name, fileData);
				}
			}
		}
	}
}
