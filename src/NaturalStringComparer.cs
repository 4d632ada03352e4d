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

	public int Compare(string AMKJNOELNLM, string GGHLPGEBEAH) {
		// A null string is handed to String.Compare, which sorts null before any string.
		if (AMKJNOELNLM == null || GGHLPGEBEAH == null) {
			return String.Compare(AMKJNOELNLM, GGHLPGEBEAH);
		}
		// Handle empty strings.
		if(AMKJNOELNLM==""||GGHLPGEBEAH==""){
			// If either string is empty, the shorter string sorts first, and two empty strings
			// compare equal.
			return AMKJNOELNLM.Length.CompareTo(GGHLPGEBEAH.Length);
		}
		// Make the comparison case insensitive.
		AMKJNOELNLM = AMKJNOELNLM.ToLower();
		GGHLPGEBEAH = GGHLPGEBEAH.ToLower();
		// We walk the length of both strings at the same time.
		int AMKJNOELNLMIndex = 0;
		int GGHLPGEBEAHIndex = 0;
		while (AMKJNOELNLMIndex < AMKJNOELNLM.Length && GGHLPGEBEAHIndex < GGHLPGEBEAH.Length) {
			// Check if we are dealing with text or a number.
			if (Char.IsDigit(AMKJNOELNLM[AMKJNOELNLMIndex]) && Char.IsDigit(GGHLPGEBEAH[GGHLPGEBEAHIndex])) {
				// Since we are dealing with a number we will read the whole block of numbers
				// instead of comparing character by character.
				int AMKJNOELNLMNumber = 0;
				int GGHLPGEBEAHNumber = 0;
				while (AMKJNOELNLMIndex < AMKJNOELNLM.Length && Char.IsDigit(AMKJNOELNLM[AMKJNOELNLMIndex])) {
					// Subtracting 48 turns the digit character into its value, so "12" builds
					// 1*10+2 = 12. Very long digit runs can overflow int.
					AMKJNOELNLMNumber = AMKJNOELNLMNumber * 10 + (int)AMKJNOELNLM[AMKJNOELNLMIndex] - 48;
					AMKJNOELNLMIndex++;
				}
				while (GGHLPGEBEAHIndex < GGHLPGEBEAH.Length && Char.IsDigit(GGHLPGEBEAH[GGHLPGEBEAHIndex])) {
					GGHLPGEBEAHNumber = GGHLPGEBEAHNumber * 10 + (int)GGHLPGEBEAH[GGHLPGEBEAHIndex] - 48;
					GGHLPGEBEAHIndex++;
				}
				// Equal values with different widths, like "007" and "7", fall through and keep
				// scanning, so they may compare as equal.
				if (AMKJNOELNLMNumber != GGHLPGEBEAHNumber) {
					return AMKJNOELNLMNumber.CompareTo(GGHLPGEBEAHNumber);
				}
			}else{
				if (AMKJNOELNLM[AMKJNOELNLMIndex] != GGHLPGEBEAH[GGHLPGEBEAHIndex]) {
					return AMKJNOELNLM[AMKJNOELNLMIndex].CompareTo(GGHLPGEBEAH[GGHLPGEBEAHIndex]);
				}
				// Move on to the next character in the string.
				AMKJNOELNLMIndex++;
				GGHLPGEBEAHIndex++;
			}
		}
		// No difference found so far, so the shorter string comes first.
		return AMKJNOELNLM.Length.CompareTo(GGHLPGEBEAH.Length);
	}
}
