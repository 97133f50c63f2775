/*
 * Loads and saves location data as text files. GetData reads the non-empty lines of a file into a
 * DataFile, switching to a base path when the file is absent. LoadDataLocations splits those lines
 * into locations headed by '?' plus a numeric id, and ParseLineDataObjects turns every other line
 * into an array of WorldObjectData. SaveLocation writes the SaveData text of each location, then
 * "?", into the folder given by gDataLocations.GetSavePath.
 */
using UnityEngine;
using System.Collections.Generic;
using DLocation = _DataWorldObjects.DataLocation;


using System;
using System.IO;

using _DataGameLoader;
using _DataWorldObjects;

public static class GameLoaderData{
	private const string FolderName = "/StreamingAssets/DataSave";
	private const string PrefixDataLocation = "";
	private const string FileExtension = ".txt";
	private static string _pathSave = string.Empty;

	public const int ERROR_FILENOTEXISTS = 0;
	public const int ERROR_FILECORRUPTED = 1;
	public const int ERROR_FILEUNKNOWN = 2;


	public static string pathFileLocation(string nameFile){
		return Application.dataPath + "/StreamingAssets/BribefenResources/DataSave/" + fileNameDataLocation(nameFile);
	}
	private static string fileNameDataLocation(string nameFile){
		return string.Empty + nameFile + FileExtension;
	}
	public static void SaveLocation( string nameFile, List<DLocation> list ){
		string stringSave = string.Empty;
		for(int i=0,c=list.Count;i<c;i++){
			stringSave += list[i].SaveData;
		}
		stringSave += "?";

		string nameFolder = gDataLocations.GetSavePath();
		if(!Directory.Exists(nameFolder)){
			Directory.CreateDirectory(nameFolder);
		}
		string path = System.IO.Path.Combine( nameFolder, nameFile+FileExtension ); 
		using(StreamWriter sw = File.CreateText(path)){
			if (sw != null){
				sw.WriteLine(stringSave);
				sw.Close();
			}
		}
	}




	public static string localFolderPath{
		get{return FolderName+System.IO.Path.DirectorySeparatorChar;}
	}
	private static string pathSave{
		get{
			if(string.IsNullOrEmpty( _pathSave )){
				_pathSave = Application.dataPath;
				// Turns every forward slash of the data path into a backslash.
				_pathSave = _pathSave.Replace("/", "\\");
			}
			return _pathSave;
		}
	}
	public static DataFile LoadProfile(string profile){
		return new DataFile();
	}
	public static List<DLocation> LoadDataLocation( string pathFileData, string pathBaseFileData ){
		DataFile? dataFileN = GetData( pathFileData, pathBaseFileData );
		if( !dataFileN.HasValue ){return null;}

		return LoadDataLocations( dataFileN.Value );
	}
	private static List<DLocation> LoadDataLocations( DataFile dataFile ){
		List<DLocation> listDataLocations = new List<DLocation>();
		DLocation location = new DLocation();
		// A line starting with '?' begins a new location, and the characters after it are read as
		// its id.
		const int indexCatchLocation = '?';
		int loop = 0;
		string dLine = string.Empty;
		int value = 0;
		int countData = 0;
		int indLoop = 0;
		int indexDLocation = 0;
		while( loop < dataFile.countLine ){
			dLine = dataFile.readLines[loop];
			loop++;
			countData = dLine.Length;
			if( dLine[0] == indexCatchLocation ){
				// loop has already been incremented, so loop>1 means the header is not on the
				// first line, and the previous location is stored; a location is only stored once
				// a later '?' line follows it.
				if(loop>1){
					listDataLocations.Add( location );
				}
				// A line that is just '?' stores the pending location and ends parsing.
				if(countData<2){break;}
				location = new DLocation();
				indLoop = 1;
				value = 0;
				countData = dLine.Length;
				while(indLoop < countData){
					// Each character counts as a decimal digit without a check, e.g. "?12" gives 1
					// and then 12.
					value = value*10 + (dLine[indLoop++]-48);
				}
				location.id = value;
				indexDLocation = 0;

			}else{
				// data grows by one row for each object line of the current location.
				Array.Resize<WorldObjectData[]>( ref location.data, indexDLocation+1 );
				location.data[ indexDLocation++ ] = ParseLineDataObjects( dLine );
			}
		}

		return listDataLocations;
	}
	/// <summary>
	/// Parses numbers separated by '&lt;' (opens a field group), '/' (ends one value in the current
	/// group; an empty value becomes -1) and ',' (ends an object). For example, "5&lt;1/2/,3,"
	/// gives object 5 with groups [[1,2]] and object 3 with no groups. Text after the last ',' is
	/// dropped.
	/// </summary>
	private static WorldObjectData[] ParseLineDataObjects(string line){
		const int indexOpenCamp = '<';
		const int indexCloseCamp = '/';
		const int indexSepareteCamp = ',';
		int resize = 20;
		WorldObjectData[] arrayData = new WorldObjectData[resize];
		int[][] camps = new int[0][];
		char symbol;
		int valueInt = 0;
		int length = line.Length;
		int index = 0;
		int idObject = 0, countDataObjects=0, countData = 0, campIndex = 0;
		WorldObjectData worldObjectData = new WorldObjectData();
		int currentValueInt = 0;
		bool hasDigit = false;
		while(index < length){
			symbol = line[index++];
			currentValueInt = symbol-48;
			if(currentValueInt>-1 && currentValueInt<10){
				valueInt = 10 * valueInt + currentValueInt;
				hasDigit = true;
			}else if(symbol == indexSepareteCamp){ //1,1,1,1,1,1
				// The id is the number read before the first '<' or ','.
				if(countData<1){idObject = valueInt;}
				// The third argument is true when the first group holds at least one value, and
				// the fourth when there are two or more groups.
				worldObjectData = new WorldObjectData( idObject, camps, (countData>0 && camps[0].Length>0), (countData>1) );
				// The array grows by resize while one slot is still free.
				if( (countDataObjects+1) == arrayData.Length ){
					Array.Resize(ref arrayData, countDataObjects+1 + resize);
				}
				arrayData[countDataObjects++] = worldObjectData;
				camps = new int[0][];
				countData = 0;
				campIndex = 0;
				hasDigit = false;
				valueInt = 0;
			}else if(symbol == indexOpenCamp){ //1/1/1/1/1/2/1
				if(countData<1){idObject = valueInt;}
				valueInt = 0;
				hasDigit = false;
				Array.Resize<int[]>( ref camps, countData+1 );
				camps[ countData++ ] = new int[0];
				campIndex = 0;
			}else if(symbol == indexCloseCamp){
				Array.Resize<int>( ref camps[countData-1], campIndex+1 );
				camps[countData-1][campIndex++] = (hasDigit) ? valueInt : -1;
				valueInt = 0;
				hasDigit = false;
			}
		}
		// Trims the unused slots so that Length equals the number of objects.
		if(arrayData.Length>countDataObjects){
			Array.Resize( ref arrayData, countDataObjects );
		}
		return arrayData;
	}

	public static DataFile? GetData( string pathFile, string pathFileBase ){
		// The base path is used without checking that it exists.
		if( !System.IO.File.Exists(pathFile) ){
			pathFile = pathFileBase;
			UnityEngine.Debug.Log("Load Base");
		}

		DataFile dataFile = new DataFile(100);
		dataFile.pathFile = pathFile;
		using(StreamReader sr = new StreamReader(pathFile)){
			if( sr != null ){
				string line = string.Empty;
				while((line = sr.ReadLine())!=null){
					// Empty lines are skipped, so every stored line has at least one character,
					// which dLine[0] in LoadDataLocations relies on.
					if(!string.IsNullOrEmpty( line )){
						dataFile.Add(line);
					}
				}
				dataFile.Close();
				sr.Close();
				return dataFile;
			}else{
				dataFile.error = ERROR_FILECORRUPTED;
			}
		}

		return dataFile;
	}
}
