using System.Collections.Generic;
using UnityEngine;

namespace PathMove
{
		/// <summary>
		/// Поиск пути
		/// </summary>
		public static class Find
		{
				/// <summary>
				/// Кол-во пройденных/исследованных направлений для каждой ячейки (<b>4</b>): только Top/Right/Bottom/Left
				/// </summary>
				public const int MoveDirectionsLite = 4;
				/// <summary>
				/// Кол-во пройденных/исследованных направлений для каждой ячейки (<b>8</b>): <see cref="MoveDirectionsLite"/> + (Top-right,Top-left, Bottom-left, Bottom-right)
				/// </summary>
				public const int MoveDirectionsNormal = 8;
				/// <summary>
				/// Кол-во пройденных/исследованных направлений для каждой ячейки (<b>12</b>): <see cref="MoveDirectionsNormal"/> + двойные диагонали (Top-left/Top-right/Bottom-right/Bottom-left через одну ячейку)
				/// </summary>
				public const int MoveDirectionsFull = 12;
				/// <summary>
				/// Метка, которая обозначает, что ячейка является ходовой
				/// </summary>
				public const int AllowMark = -2;
				/// <summary>
				/// Метка, которая обозначает, что ячейка не является ходовой
				/// </summary>
				public const int DisallowMark = -1;
		
				//Постоянные смаещения для координат клеток
				static readonly int[] dX = {-1, 0, 1, 0, -1, 1, 1, -1, -2, 2, 2, -2};
				/// <summary>
				/// Pairs are read by index. The 4, 8 and 12 direction counts take a prefix of these
				/// arrays, so the order must stay as listed. Each prefix also contains the opposite
				/// of every move, which path backtracking relies on.
				/// </summary>
				static readonly int[] dY = {0, -1, 0, 1, -1, -1, 1, 1, -2, -2, 2, 2};
				//Типы смещений:   Left/Top/Right/Bottom/Top-left/Top-right/Bottom-right/Bottom-left/Top-left x2/Top-right x2/Bottom-right x2/Bottom-left x2
		
				/// <summary>
				/// Все точки, являющиеся соседними для точки <paramref name="start"/>
				/// </summary>
				/// <returns>The points.</returns>
				/// <param name="start">Стартовая точка (индекс в матрице).</param>
				/// <param name="WidthGrid">Ширина матрицы.</param>
				/// <param name="HeightGrid">Высота матрицы.</param>
				/// <param name="MoveDirections">Кол-во возможных направлений.</param>
				public static HashSet<int> NeighboringPoints (int start, int WidthGrid, int HeightGrid, int MoveDirections)
				{
						// Row-major index, as in DataPath.
						int pX = start % WidthGrid;
						int pY = Mathf.FloorToInt (start / WidthGrid);
		
						HashSet<int> res = new HashSet<int> ();
						int nX = 0, nY = 0, neighbour = 0;
						for (int i = 0; i < MoveDirections; i++) {
								nX = pX + dX [i];
								nY = pY + dY [i];
								// X and y are bounded separately, so with width 10 the cell 9 gets
								// no right neighbour at 10 on the next row.
								if (nX < 0 || nY < 0 || nX >= WidthGrid || nY >= HeightGrid)
										continue;
								neighbour = WidthGrid * nY + nX;
								res.Add (neighbour);
						}		
						return res;
				}
		
				/// <summary>
				/// Все точки, ходовые до указанной дистанции
				/// </summary>
				/// <returns>The points.</returns>
				/// <param name="start">Стартовая точка (индекс в плоском представлении сетки).</param>
				/// <param name="distance">Кол-во дистанции.</param>
				/// <param name="grid">Сетка.</param>
				/// <param name="MoveDirections">Кол-во возможных направлений для обработки.</param>
				public static List<int> ReachablePoints (int start, int distance, int[,] grid, int MoveDirections)
				{
						// The grid is indexed [x, y] with width in dimension 0. The flat index is
						// y * width + x.
						int gridWidth = grid.GetLength (0);
						int gridHeight = grid.GetLength (1);
						
						int X = start % gridWidth;
						int Y = Mathf.FloorToInt (start / gridWidth);
						/*
						 * В каждой ячейке, которая отмеченна <see cref="AllowMark"/> будет записываться кол-во шагов, необходимых для достижения каждой точки 
						 */
						int curDestination = 0;
						int posX = 0, posY = 0, newX = 0, newY = 0, directions = 0;
						bool isCompletelyFilled = false;
						// The caller's grid is changed in place: the start gets 0 and reached
						// cells get their step count. Counts are 0 or more and marks are negative,
						// so they never clash.
						grid [X, Y] = 0;
			
						List<int> res = new List<int> ();

						// Each pass scans the whole grid for cells of the current step and labels
						// their free neighbours step+1. This is a layered breadth-first search
						// costing W*H per layer.
						do {
								isCompletelyFilled = true;
					
								for (posY = 0; posY < gridHeight; posY++)
										for (posX = 0; posX < gridWidth; posX++)
												if (grid [posX, posY] == curDestination)
														for (directions = 0; directions < MoveDirections; directions++) {
																newX = posX + dX [directions];
																newY = posY + dY [directions];
													
																if (newX < 0 || newY < 0 || newX >= gridWidth || newY >= gridHeight)
																		continue;
													
																if (grid [newX, newY] == AllowMark) {
																		isCompletelyFilled = false;
																		grid [newX, newY] = curDestination + 1;
																		// The start itself is never added. A cell is added
																		// once, because it stops being AllowMark as soon as
																		// it is labelled.
																		res.Add (newY * gridWidth + newX);
																}
														}
								curDestination++;
						} while (!isCompletelyFilled && curDestination < distance);
						return res;
				}
		
				/// <summary>
				/// Найти кратчайший путь от target до exit
				/// </summary>
				/// <returns>Ссылка на структуру DataPath, содержащую длину пути и последствия.</returns>
				/// <param name="start">Начальная ячейка.</param>
				/// <param name="end">Целевая ячейка.</param>
				/// <param name="grid">Карта.</param>
				/// <param name="AllowDirectionsMove">Кол-во возвожных направлений, Одно из значений: <see cref="MoveDirectionsLite"/>, <see cref="MoveDirectionsNormal"/> или <see cref="MoveDirectionsFull"/>.</param>
				public static DataPath Path (int start, int end, int[,] grid, int AllowDirectionsMove)
				{
						int gridWidth = grid.GetLength (0);
						int gridHeight = grid.GetLength (1);
			
						DataPath res = new DataPath (start, end, gridWidth); 

						// Only the target is validated. An out-of-range or blocked target returns
						// the empty path built above.
						if (res.bX >= gridWidth || res.bY >= gridHeight || grid [res.bX, res.bY] == DisallowMark)
								return res;

			
						int curDestination = 0;
						int posX = 0, posY = 0, newX = 0, newY = 0, directions = 0; 
						bool isCompletelyFilled = false;
						grid [res.aX, res.aY] = 0;
						//ищем пути, пока не будет полностью заполнено поле или не будет достигнут выход
						do {
								isCompletelyFilled = true;

								for (posY = 0; posY < gridHeight; posY++)
										for (posX = 0; posX < gridWidth; posX++)
												if (grid [posX, posY] == curDestination)
														for (directions = 0; directions < AllowDirectionsMove; directions++) {
																newX = posX + dX [directions];
																newY = posY + dY [directions];
													
																if (newX < 0 || newY < 0 || newX >= gridWidth || newY >= gridHeight)
																		continue;
													
																if (grid [newX, newY] == AllowMark) {
																		isCompletelyFilled = false;
																		grid [newX, newY] = curDestination + 1;
																}
														}
								curDestination++;
						} while (!isCompletelyFilled && grid [res.bX, res.bY] == AllowMark);
			
						// A target still AllowMark was never reached, so length stays 0.
						if (grid [res.bX, res.bY] == AllowMark) {
								return res;
						}

						//восстанавливаем путь, начиная с точки выхода
						curDestination = grid [res.bX, res.bY];
			
						posX = res.bX;
						posY = res.bY;
			
						//Если есть путь
						res.length = curDestination + 1;
						res.points = new int[curDestination + 1];
						// The start is stored directly, because the walk back ends at step 0
						// without writing it.
						res.points [0] = res.start;
			
						//делаем обратный проход до старта.
						while (curDestination > 0) {
								res.points [curDestination] = posY * gridWidth + posX;
								curDestination--;
								// The first neighbour one step lower is taken, in dX/dY order.
								// When several qualify, orthogonal moves win over diagonals.
								for (directions = 0; directions < AllowDirectionsMove; directions++) {
										newX = posX + dX [directions];
										newY = posY + dY [directions];
							
										if (newX < 0 || newY < 0 || newX >= gridWidth || newY >= gridHeight)
												continue;
							
										if (grid [newX, newY] == curDestination) {
												posX = newX;
												posY = newY;					
												break;
										}
								}
						}
			
			
						return res;
				}		
		}
}
