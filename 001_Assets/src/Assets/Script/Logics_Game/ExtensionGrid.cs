/*
 * Grid helpers that turn an acCoverage into the int[,] maps that PathMove.Find searches, and
 * reshape Find's results. GetGrid builds either a 1x1 map or a reduced map in which each cell
 * stands for a 2x2 block. FindPath and ReachablePoints build a new map through GetGrid on every
 * call before handing it to Find. NeighboringPoints, SelfPoints and PointsPlaceWHCentr work only
 * on flat indices, index = y * width + x, to list a footprint's cells or the ring around it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathMove;

namespace ExtensionControlGrid
{
		/// <summary>
		/// Расширение ControlGrid
		/// </summary>
		public static class ExGrid
		{
				/// <summary>
				/// Все точки, которые являются соседними к занятым
				/// </summary>
				/// <returns>The points.</returns>
				/// <param name="start">Start.</param>
				/// <param name="WidthGrid">Ширина сетки.</param>
				/// <param name="HeightGrid">Высота сетки.</param>
				/// <param name="isPlace2x2">Если true - расчет для 2x2=4, false - слежка за одной ячейкой</param>
				public static HashSet<int> NeighboringPoints (int start, int WidthGrid, int HeightGrid, bool isPlace2x2)
				{
						HashSet<int> points = new HashSet<int> ();
						// For a 2x2 footprint, the reduced-grid index is first mapped back through
						// debugCoverage, so the rest of the method works in 1x1 indices.
						start = isPlace2x2 ? debugCoverage.indexInvertCell2x2 (start) : start;
						int[] selfPoints = SelfPoints (start, WidthGrid, HeightGrid, isPlace2x2);
						// SelfPoints yields null when any footprint cell is outside
						// 0..Width*Height-1, and the caller then gets an empty set.
						if (selfPoints == null)
								return points;
						for (int i = 0; i < selfPoints.Length; i++)
								points.UnionWith (PathMove.Find.NeighboringPoints (selfPoints [i], WidthGrid, HeightGrid, PathMove.Find.MoveDirectionsNormal));
						// Neighbours of one footprint cell include the other footprint cells, so
						// those are removed to leave only the surrounding ring.
						points.ExceptWith (selfPoints);
						return points;
				}
		
				/// <summary>
				/// Lists the WidthPlace x HeigthPlace rectangle around centr, row by row. Example:
				/// grid 10x10, centr 0, place 3x3 gives origin (-1,-1); the off-grid row and column
				/// are skipped and the result is trimmed to {0, 1, 10, 11}.
				/// </summary>
				public static int[] PointsPlaceWHCentr (int centr, int WidthGrid, int HeightGrid, int WidthPlace, int HeigthPlace)
				{
						int count = WidthPlace * HeigthPlace;
						
						int[] res = new int[count];
						int curX = centr % WidthGrid;
						int curY = centr / WidthGrid;
		
						// The origin moves up-left by one only when both sides exceed one, which
						// centres a 3x3 place; a 1x3 or 3x1 place starts at centr itself.
						if (WidthPlace > 1 && HeigthPlace > 1) {
								curX -= 1;
								curY -= 1;
						}
		
						int tempX = curX;
						int X = 0;
						int i = 0, added = 0;
		
						while (i < count) {
								curX = tempX + X;
								X++;
								if (curX > -1 && curY > -1 && curX < WidthGrid && curY < HeightGrid) {
										res [added] = curY * WidthGrid + curX;
										added++;
								}
								// X counts columns within the place; after WidthPlace of them it
								// resets and the next row begins.
								if (X == WidthPlace) {
										X = 0;
										curY++;
								}
								i++;
						}
						// Skipped off-grid cells leave unused slots at the end, so the array is
						// shrunk to the cells actually written.
						if (added < count)
								System.Array.Resize (ref res, added);
						return res;
				}

				/// <summary>
				/// Returns the footprint's flat indices: start alone, or the 2x2 block whose
				/// top-left is start; null if any of them is outside the flat index range.
				/// </summary>
				public static int[] SelfPoints (int start, int WidthGrid, int HeightGrid, bool isPlace2x2)
				{
						int maxCount = WidthGrid * HeightGrid;
						int numbers = isPlace2x2 ? 4 : 1;
						int[] res = isPlace2x2 ? new int[4] {
								start,
								start + 1,
								start + WidthGrid,
								start + WidthGrid + 1
						} : new int[1]{start};

						for (int i = 0; i < numbers; i++)
								if (res [i] < 0 || res [i] >= maxCount)
										return null;
						return res;
				}

				/// <summary>
				/// Все точки, ходовые до указанной дистанции
				/// </summary>
				/// <returns>The points.</returns>
				/// <param name="start">Start.</param>
				/// <param name="distance">Кол-во дистанции.</param>
				/// <param name="coverage">Сетка.</param>
				/// <param name="isPlace2x2">True - расчет для 2x2, false - для 1x1.</param>
				/// <param name="invertTo1x1">Если true - инвертируем 2x2-пространство обратно к 1x1. ВНИМАНИЕ required isPlace2x2 eguals true.</param>
				public static List<int> ReachablePoints (int start, int distance, acCoverage coverage, bool isPlace2x2, bool invertTo1x1, bool allDirections)
				{
						int[,] grid = GetGrid (coverage, isPlace2x2);
						// The map comes fresh from GetGrid because Find.ReachablePoints overwrites
						// walkable marks with step counts. allDirections selects 12 offsets
						// instead of 8.
						List<int> res = PathMove.Find.ReachablePoints (start, distance, grid, allDirections ? PathMove.Find.MoveDirectionsFull : PathMove.Find.MoveDirectionsNormal);
						if (invertTo1x1 && isPlace2x2) {
								int max = res.Count;
								List<int> points1x1 = new List<int> ();
								for (int i = 0; i < max; i++) {
										// Each reached 2x2 position expands into its four 1x1
										// cells; overlapping blocks share cells, so List.Contains
										// keeps one copy, in order of first appearance.
										int[] cells1x1 = debugCoverage.pointsInvertCell2x2 (res [i]);
										for (int j = 0; j < 4; j++)
												if (!points1x1.Contains (cells1x1 [j]))
														points1x1.Add (cells1x1 [j]);
								}
								return points1x1;
						} else
								return res;
				}

				/// <summary>
				/// Builds the map Find expects, indexed [x, y]. With isPlace2x2 it has (Width-1) x
				/// (Height-1) cells, one per possible top-left corner of a 2x2 block.
				/// </summary>
				private static int[,] GetGrid (acCoverage coverage, bool isPlace2x2)
				{
						int[,] grid = null;
						if (!isPlace2x2)
								grid = debugCoverage.GetGrid (coverage);
						else {
								int width = coverage.Width - 1;
								int height = coverage.Height - 1;
								int offsetGrid = 0;
								int x = 0;
								int count = 0;
								int labels = 0;
								int maxCount = width * height;
								grid = new int[width, height];
								// Labels are AllowMark (-2) or DisallowMark (-1), so the
								// four-label sum equals 4 * AllowMark = -8 only when all four
								// cells are walkable.
								int allowCell = PathMove.Find.AllowMark + PathMove.Find.AllowMark + PathMove.Find.AllowMark + PathMove.Find.AllowMark;
				
								while (count < maxCount) {
										// offsetGrid is both the current row and the shift from
										// reduced to coverage index, since each reduced row is one
										// cell shorter. Example: Width 5, count 4 is reduced
										// (0,1); coverage indices 5, 6, 10, 11 form its block.
										labels = coverage.cells [count + offsetGrid].label + coverage.cells [count + 1 + offsetGrid].label +
												coverage.cells [count + width + 1 + offsetGrid].label + coverage.cells [count + 1 + width + 1 + offsetGrid].label;
										labels = labels == allowCell ? PathMove.Find.AllowMark : PathMove.Find.DisallowMark;
										grid [x, offsetGrid] = labels;
										if (x + 1 == width) {
												offsetGrid++;
												x = 0;
										} else
												x++;
										count++;
								}
				
						}
						return grid;
				}

				/// <summary>
				/// Найти путь
				/// </summary>
				/// <param name="start">Индекс старта.</param>
				/// <param name="end">Индекс цели.</param>
				/// <param name="grid">Карта.</param>
				/// <param name="isPlace2x2">True - расчет для 2x2, false - для 1x1.</param>
				public static DataPath FindPath (int start, int end, acCoverage grid, bool isPlace2x2)
				{
						// Equal ends return a default DataPath with length 0, so exists is false
						// and points is null.
						if (start == end)
								return new DataPath ();
			
						int[,] map = GetGrid (grid, isPlace2x2);

						// A 2x2 search uses the 12 offsets, a 1x1 search the 8.
						return PathMove.Find.Path (start, end, map, isPlace2x2 ? PathMove.Find.MoveDirectionsFull : PathMove.Find.MoveDirectionsNormal);
				}
				/// <summary>
				/// Найти путь
				/// </summary>
				/// <param name="start">Индекс старта.</param>
				/// <param name="end">Индекс цели.</param>
				/// <param name="grid">Карта.</param>
				public static DataPath FindPath (int start, int end, acCoverage grid)
				{
						return FindPath (start, end, grid, false);
				}
		}
}
