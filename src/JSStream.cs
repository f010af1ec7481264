/*
 * Wraps binary access to one fixed file under the persistent data path through three handles: a
 * BinaryReader, a BinaryWriter and a raw FileStream used for seeking. The Medal...Start methods
 * open that file only when the matching handle is null. The File...Start methods open any path and
 * replace the handle. Reads and writes go through the open handle. FileLoadEnd, FileSaveEnd and
 * FileStreamEnd close the handle and clear it, so the next start opens the file again. Seek loads
 * and seek saves share binStream, so only one of them is open at a time.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class JSStream : MonoBehaviour
{
	public BinaryReader		binRead;
	public BinaryWriter		binWrite;
	public FileStream	binStream;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual string FilePath()
	{
		return Application.persistentDataPath+"/dk93kdkd09mm";
	}
	
	public virtual bool FileExists()
	{
		string path;
		path = FilePath();
		
		if(File.Exists(path))		return true;	
		else						return false;
	}
	
	public virtual bool MedalFileLoadStart()
	{
		if(binRead != null) return true;

		string file_path;
		file_path = FilePath();
		return FileLoadStart(file_path);
	}
	
	public virtual bool MedalFileSaveStart()
	{
		if(binWrite != null) return true;
		
		string file_path;
		file_path = FilePath();
		return FileSaveStart(file_path);
	}

	public virtual bool MedalFileSeekLoadStart()
	{
		if(binStream != null) return true;
		
		string file_path;
		file_path = FilePath();
		return FileSeekLoadStart(file_path);
	}
	
	public virtual bool MedalFileSeekSaveStart()
	{
		// binStream is shared with MedalFileSeekLoadStart, so a stream that is already open is
		// reused with whatever access it was opened with.
		if(binStream != null) return true;
		
		string file_path;
		file_path = FilePath();
		return FileSeekSaveStart(file_path);
	}

	public virtual bool FileLoadStart(string filename)
	{
		binRead = FileLoad(filename);
		return binRead != null ? true : false;
	}
	
	public virtual bool FileSaveStart(string filename)
	{
		binWrite = FileSave(filename);
		return binWrite != null ? true : false;
	}

	public virtual bool FileSeekLoadStart(string filename)
	{
		binStream = FileSeekLoad(filename);
		return binStream != null ? true : false;
	}
	
	public virtual bool FileSeekSaveStart(string filename)
	{
		binStream = FileSeekSave(filename);
		return binStream != null ? true : false;
	}

	public virtual void FileLoadEnd()
	{
		// Throws when no reader is open, so each call must follow a successful load start.
		binRead.Close();
		binRead = null;
	}
	
	public virtual void FileSaveEnd()
	{
		binWrite.Close();
		binWrite = null;
	}

	public virtual void FileSaveByte(Byte data)
	{
		binWrite.Write(data);
	}

	public virtual void FileSaveInt(Int32 data)
	{
		binWrite.Write(data);
	}

	public virtual void FileSaveFloat(float data)
	{
		binWrite.Write(data);
	}

	public virtual void FileSaveDouble(double data)
	{
		binWrite.Write(data);
	}

	public virtual Byte FileLoadByte()
	{
		return binRead.ReadByte();
	}
	
	public virtual Int32 FileLoadInt()
	{
		return binRead.ReadInt32();
	}
	
	public virtual float FileLoadFloat()
	{
		return binRead.ReadSingle();
	}
	
	public virtual double FileLoadDouble()
	{
		return binRead.ReadDouble();
	}

	public virtual void StreamSeekBegin(int offset)
	{
		if(binStream != null)	binStream.Seek(offset,SeekOrigin.Begin);
	}

	public virtual void StreamSeekCurrent(int offset)
	{
		if(binStream != null)	binStream.Seek(offset,SeekOrigin.Current);
	}
	
	/// <summary>
	/// BitConverter uses the machine's byte order, so on a little-endian device 1 is written as 01
	/// 00 00 00. The position then moves by 4.
	/// </summary>
	public virtual void StreamSaveInt(Int32 data)
	{
		Byte[] b;
		b = System.BitConverter.GetBytes(data);
		if(binStream != null)	binStream.Write(b,0,4);
	}

	public virtual Int32 StreamLoadInt()
	{
		Byte[] load;
		load = new byte[4];
		// With no stream, or at end of file, the buffer stays zeroed, so the result is 0 rather
		// than an error.
		if(binStream != null)	binStream.Read(load, 0, 4);
		return System.BitConverter.ToInt32(load,0);
	}

	public virtual void FileStreamEnd()
	{
		if(binStream != null)	binStream.Close();
		binStream = null;
	}

	public virtual BinaryReader FileLoad(string filename)
	{
		string dirname;
		dirname = Path.GetDirectoryName(filename);
		if( !Directory.Exists(dirname) )	Directory.CreateDirectory(dirname);
		// OpenOrCreate means loading a missing file creates an empty one. The directory is created
		// first so File.Open does not fail on it.
		return new BinaryReader( File.Open(filename,FileMode.OpenOrCreate,FileAccess.Read));
	}
	
	public virtual BinaryWriter FileSave(string filename)
	{
		string dirname;
		dirname = Path.GetDirectoryName(filename);
		if( !Directory.Exists(dirname) )	Directory.CreateDirectory(dirname);	
		// FileMode.Create truncates an existing file, so a save through the writer starts from an
		// empty file.
		return new BinaryWriter( File.Open(filename,FileMode.Create,FileAccess.ReadWrite));
	}

	public virtual FileStream FileSeekLoad(string filename)
	{
		string dirname;
		dirname = Path.GetDirectoryName(filename);
		if( !Directory.Exists(dirname) )	Directory.CreateDirectory(dirname);
		return new FileStream(filename,FileMode.OpenOrCreate,FileAccess.Read);
	}
	
	public virtual FileStream FileSeekSave(string filename)
	{
		string dirname;
		dirname = Path.GetDirectoryName(filename);
		if( !Directory.Exists(dirname) )	Directory.CreateDirectory(dirname);
		// OpenOrCreate keeps existing bytes, so a seek save overwrites only the offsets it writes.
		return new FileStream(filename,FileMode.OpenOrCreate,FileAccess.ReadWrite);
	}
	
	public virtual void Main(){}
}
