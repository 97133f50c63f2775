using UnityEngine;

/// <summary>
/// Класс отвечает за отрисовку ячеек (Сравнение для тестов)
/// </summary>
public static class FieldCells
{
		/// <summary>
		/// Материалы для случаев отрисовки
		/// </summary>
		static Material[] usedMaterials = new Material[5];
	
		/// <summary>
		/// Очищает поле
		/// </summary>
		public static void DisplayClean ()
		{
				acDataCoverage.Clear ();
		}
	
		/// <summary>
		/// Служит для отрисовки ячеек
		/// </summary>
		/// <param name="points">Индексы ячеек, которые следует отобразить.</param>
		/// <param name="type">Тип отрисовки ячеек.</param>
		/// <param name="isClear">Производить ли отчистку <see cref="FieldCells"/>, false - нужно применять метод отчистки <see cref="DisplayClean"/>!</param>
		public static void DisplayListCells (int[] points, EntitiesCoverage.TypeCell type, bool isClear)
		{
		
				if (isClear)
						DisplayClean ();
				int max = points.Length;
				int typeC = (int)type;
				// Cells are drawn from the last index to the first. Each call only assigns a
				// material, so the order does not change the result.
				while (max > 0) {
						max--;
						DisplayCell (points [max], typeC);
				}
		}
	
		/// <summary>
		/// Служит для отрисовки ячеек.
		/// Объявляет преобразование List.ToArray(), поэтому лучше преобразовать ссылку к Массиву самостоятельно!
		/// </summary>
		/// <param name="points">Список индексов ячеек, которые следует отобразить.</param>
		/// <param name="type">Тип отрисовки ячеек.</param>
		/// <param name="isClear">Производить ли отчистку <see cref="FieldCells"/>, false - нужно применять метод отчистки <see cref="DisplayClean"/>!</param>
		public static void DisplayListCells (System.Collections.Generic.List<int> points, EntitiesCoverage.TypeCell type, bool isClear)
		{
				DisplayListCells (points.ToArray (), type, isClear);
		}

		public static void DisplayCell (int indexCell, EntitiesCoverage.TypeCell type)
		{
				DisplayCell (indexCell, (int)type);

		}

		private static void DisplayCell (int indexCell, int indexType)
		{
				// IndexType indexes usedMaterials as loaded by Initiate. TypeCell values must run
				// 0..n-1 in declaration order for the cast to pick the matching material.
				acDataCoverage.Instance.rendererCells [indexCell].material = usedMaterials [indexType];
		}

		/// <summary>
		/// Вызов в начале игры, для получения материалов ячеек
		/// </summary>
		public static void Initiate ()
		{
				string[] names = System.Enum.GetNames (typeof(EntitiesCoverage.TypeCell));

				int max = names.Length;
				
				// Materials are loaded by enum name from Resources/Materials. A missing asset
				// leaves null in that slot. Before Initiate, the array has 5 empty slots.
				usedMaterials = new Material[max];
				for (int i = 0; i < max; i++)
						usedMaterials [i] = Resources.Load <Material> ("Materials/" + names [i]);
		}
}
