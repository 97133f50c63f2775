using UnityEngine;

namespace PathMove
{
		/// <summary>
		/// Структура для сохранения пути
		/// </summary>
		public struct DataPath
		{
				/// <summary>
				/// Длина пути
				/// </summary>
				public int length;
				/// <summary>
				/// Индексы ячеек найденного пути
				/// </summary>
				public int[] points;
				/// <summary>
				/// Ошибка при построении пути
				/// </summary>
				public int error;
			
				//Информация для отладки
				public string infoDebug;

				/// <summary>
				/// Старт
				/// </summary>
				public int start;
				/// <summary>
				/// Цель
				/// </summary>
				public int end;
				/// <summary>
				/// Координаты старта (aX, aY) и цели (bX, bY) в сетке
				/// </summary>
				public int aX, aY, bX, bY;
		
				//Возможные ошибки
				private static readonly string[] listErrors = {
						" Target point incorrect \n",
						" Current point incorrect \n",
						" Target point equals current point \n",
						" Current Point is Not Walk \n",
						" Target Point is Not Walk \n",
						" Don't find path \n"
				};

				/// <summary>
				/// Конструктор
				/// </summary>
				/// <param name="_start">Старт</param>
				/// <param name="_end">Цель</param>
				public DataPath (int _start, int _end, int _WidthGrid)
				{
						// A new path starts empty: length 0 makes exists false and ToString report
						// no path. Points stays an empty array until a path is found.
						length = 0;
						points = new int[0];
						start = _start;
						end = _end;

						// Flat indices are row-major: x is index % width and y is index / width.
						// With width 10, index 23 gives (3, 2).
						aX = _start % _WidthGrid;
						aY = Mathf.FloorToInt (_start / _WidthGrid);
			
						bY = Mathf.FloorToInt (_end / _WidthGrid);
						bX = _end % _WidthGrid;

						infoDebug = string.Empty;
						// Error starts at -1 and is only ever changed through addError.
						error = -1;
				}

				public bool exists {
						get { return length > 0; }
				}

				public int addError {
						set{ error = value;}
				}

				public override string ToString ()
				{
						// Points is not read when length is below 1, so the null points of a
						// default DataPath is never touched here.
						if (length < 1)
								return "Not found path from : {start:end}={" + start + ":" + end + "}";
						string res = "Found path from : {start:end}={" + start + ":" + end + "}";
						for (int i = 0; i < length - 1; i++)
								res += points [i] + ",";
						res += points [length - 1];
						return res;
				}
		}
}
