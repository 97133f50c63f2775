/*
 * Collects text lines into a growable array: Add appends lines, Close trims the array to exactly
 * the lines added, and text joins them back with a line break after each.
 */
namespace _DataGameLoader{
	public struct DataFile{
		public int error;
		public string[] readLines;
		private int indexLine;
		public int countLine;
		private int resize;
		public string profile;
		public string pathFile;
		public DataFile(int _resize){
			error = -1;
			resize = _resize;
			indexLine = 0;
			countLine = resize;
			readLines = new string[resize];
			profile = string.Empty;
			pathFile = string.Empty;
		}

		public void Add(string value){
			// Growth happens while one slot is still free; with resize 100, the 100th Add
			// (indexLine 99) grows the array to 200 before storing.
			if(indexLine >= countLine - 1){
				countLine += resize;
				System.Array.Resize<string>(ref readLines, countLine);
			}
			readLines[indexLine++] = value;
		}
		public void Close(){
			if(indexLine < countLine){
				System.Array.Resize<string>(ref readLines, indexLine);
				countLine = indexLine;
			}
		}
		public string text{
			get{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for(int i=0,c=readLines.Length;i<c;i++){
					sb.AppendLine(readLines[i]);
				}
				return sb.ToString();
			}
		}
	}
}
