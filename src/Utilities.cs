/*
 * Builds shuffled lists: the numbers 0 to count-1 in random order, or any list reordered in place.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Utilities {
	public static List<int> GetNumberListRandom(int count) {
		List<int> numbers = new List<int>();
		for(int i=0 ; i<count ; i++) {
			numbers.Add(i);
		}
		ShuffleItems(numbers);
		return numbers;
	}
	
	public static void ShuffleItems<T>(List<T> arr) {
		List<T> copy = new List<T>(arr);
		
		for (int i = 0; i < arr.Count; i++) {
			// Each pick is removed from the copy, so every item lands exactly once.
			int index = Random.Range(0, copy.Count);
			arr[i] = copy[index];
			copy.RemoveAt(index);
		}
	}
}
