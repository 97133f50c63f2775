public static class RandomEx<T> {
	/// <summary>Shuffles the array in place (Fisher-Yates) and returns it.</summary>
	public static T[] Shuffle(T[] array) {
		for (int i = array.Length - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
		return array;
	}
}
