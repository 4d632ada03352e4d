using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Orders names case-insensitively, with digit runs compared by numeric value, so "photo2" sorts
/// before "photo10".
/// </summary>
public class NaturalStringComparer : IComparer<string> {
	// This is the instance of the strongly typed comparer.
	public static NaturalStringComparer Instance = new NaturalStringComparer();

	public NaturalStringComparer() {
	}

	public int Compare(string x, string y) {
		// A null string is handed to String.Compare, which sorts null before any string.
		if (x == null || y == null) {
			return String.Compare(x, y);
		}
		// Handle empty strings.
		if(x==""||y==""){
			// If either string is empty, the shorter string sorts first, and two empty strings
			// compare equal.
			return x.Length.CompareTo(y.Length);
		}
		// Make the comparison case insensitive.
		x = x.ToLower();
		y = y.ToLower();
		// We walk the length of both strings at the same time.
		int xIndex = 0;
		int yIndex = 0;
		while (xIndex < x.Length && yIndex < y.Length) {
			// Check if we are dealing with text or a number.
			if (Char.IsDigit(x[xIndex]) && Char.IsDigit(y[yIndex])) {
				// Since we are dealing with a number we will read the whole block of numbers
				// instead of comparing character by character.
				int xNumber = 0;
				int yNumber = 0;
				while (xIndex < x.Length && Char.IsDigit(x[xIndex])) {
					// Subtracting 48 turns the digit character into its value, so "12" builds
					// 1*10+2 = 12. Very long digit runs can overflow int.
					xNumber = xNumber * 10 + (int)x[xIndex] - 48;
					xIndex++;
				}
				while (yIndex < y.Length && Char.IsDigit(y[yIndex])) {
					yNumber = yNumber * 10 + (int)y[yIndex] - 48;
					yIndex++;
				}
				// Equal values with different widths, like "007" and "7", fall through and keep
				// scanning, so they may compare as equal.
				if (xNumber != yNumber) {
					return xNumber.CompareTo(yNumber);
				}
			}else{
				if (x[xIndex] != y[yIndex]) {
					return x[xIndex].CompareTo(y[yIndex]);
				}
				// Move on to the next character in the string.
				xIndex++;
				yIndex++;
			}
		}
		// No difference found so far, so the shorter string comes first.
		return x.Length.CompareTo(y.Length);
	}
}
