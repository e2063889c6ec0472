/*
 * Round-trips JSON through Json.NET at Start. It builds a MasterClass with two arrays of three
 * DataClass entries, writes it to dummydata.txt under persistentDataPath, and reads it back into
 * loadedMaster. The write must come first, since StreamReader throws when the file is missing.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.IO;
using System.IO.IsolatedStorage;


[System.Serializable]
public class DataClass {
	public int id;
	public string name;
	public float speed;
}

[System.Serializable]
public class MasterClass {
	public string name = "String On Master Class";
	public DataClass[] dataClasses;
	public DataClass[] otherDataClasses;
}

public class TestSerializer : MonoBehaviour {
	
	public MasterClass loadedMaster;
	
	void Start () {
		WriteDummyData();
		OpenDummyData();
	}
	
	void WriteDummyData ()
	{
		MasterClass tempClass = new MasterClass();
		int numberOfClasses = 3;
		
		tempClass.dataClasses = new DataClass[numberOfClasses];
		for (int i = 0; i < numberOfClasses; i ++)
		{
			tempClass.dataClasses[i] = new DataClass();
			tempClass.dataClasses[i].id = i;
			tempClass.dataClasses[i].name = "Data " + i;
			// Speeds come out 0, 0.5 and 1.
			tempClass.dataClasses[i].speed = i / 2.0f;
		}
		
		tempClass.otherDataClasses = new DataClass[numberOfClasses];
		for (int i = 0; i < numberOfClasses; i ++)
		{
			tempClass.otherDataClasses[i] = new DataClass();
			// Ids are 4, 5 and 6, named "Data 4" to "Data 6"; their speeds i / 0.5 give 0, 2 and
			// 4.
			tempClass.otherDataClasses[i].id = i + 4;
			tempClass.otherDataClasses[i].name = "Data " + tempClass.otherDataClasses[i].id;
			tempClass.otherDataClasses[i].speed = i / 0.5f;
		}

		string tempString = JsonConvert.SerializeObject(tempClass);

		string path = Application.persistentDataPath + "/dummydata.txt";
		// FileMode.Create truncates an existing file, so each run replaces the previous data.
		using (FileStream fs = new FileStream(path, FileMode.Create))
		{
			using (StreamWriter writer = new StreamWriter(fs))
			{
				writer.Write(tempString);
				writer.Close();
			}
			fs.Close();
		}
	}
	
	void OpenDummyData ()
	{
		string path = Application.persistentDataPath + "/dummydata.txt";
		string data = string.Empty;
		StreamReader sr = new StreamReader(path);
		string fileData = sr.ReadToEnd();
		sr.Close();
		
		// An empty file leaves loadedMaster unchanged.
		if (string.IsNullOrEmpty(fileData)) {return;}
		else data = fileData;

		loadedMaster = JsonConvert.DeserializeObject<MasterClass>(data);
	}
}
