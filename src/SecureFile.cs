/*
 * Opens one file for reading and one for writing under Application.persistentDataPath, shared
 * through the lazily created instance from getInstance. Callers open a file with FileLoad or
 * FileSave, which report failure as false and leave that stream null. They then read lines with
 * FileLoadString until IsFileLoadEnd, or write with FileSaveString, and close afterwards.
 * FileLoadString and IsFileLoadEnd need a successful FileLoad first.
 */
using UnityEngine;
using System;
/// <summary>
/// Lazily created shared instance holding at most one reader and one writer. Opening again closes
/// the old stream first.
/// </summary>
public class SecureFile 
{
	private System.IO.StreamReader m_stRead = null;
	private System.IO.StreamWriter m_stWrite = null;
	public static SecureFile instance = null;
	public static SecureFile getInstance()
	{
		if (instance == null)
		{
			instance=new SecureFile();

		}
		return instance;
	}
	public bool FileLoad(string filename)
	{
		bool flag=true;
		try
		{
			
			//filenameの部分にファイル作成時に使用した値をいれる
        	string targetFile = Application.persistentDataPath + "/" + filename;
        	FileLoadClose();
        	m_stRead = new System.IO.StreamReader(targetFile,System.Text.Encoding.GetEncoding("UTF-8"));
		}
		catch(System.Exception)
		{
			m_stRead=null;
			flag=false;
		}
		return flag;
	}
	public bool FileSave(string filename)
	{
		bool flag=true;
		try
		{
			//filenameの部分にファイル作成時に使用した値をいれる
        	string targetFile = Application.persistentDataPath + "/" + filename;
        	FileSaveClose();
        	// This constructor creates the file or overwrites an existing one.
        	m_stWrite = new System.IO.StreamWriter(targetFile);
		}
		catch(System.Exception)
		{
			m_stWrite=null;
			flag=false;
		}
		return flag;
	}
	public void FileLoadClose()
	{
		if (m_stRead!=null)
		{
			m_stRead.Close();
		}
	}
	public void FileSaveClose()
	{
		
		if (m_stWrite!=null)
		{
			m_stWrite.Close();
		}
	}
	public void FileSaveString(string str)
	{
		if (m_stWrite!=null)
		{
			// Lines are dropped without error when no writer is open.
			m_stWrite.WriteLine(str);
		}
	}
	public string FileLoadString()
	{
		// Returns null once the end of the stream is reached.
		return m_stRead.ReadLine();
	}
	public bool IsFileLoadEnd()
	{
		bool bEnd = false;
		if(m_stRead.EndOfStream)
		{
			bEnd	= true;
		}
		return bEnd;
	}
}
