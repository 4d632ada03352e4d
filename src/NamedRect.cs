using UnityEngine;

public class NamedRect {
	/// <summary>
	/// The quality level of the image.
	/// </summary>
	public enum QualityLevel {
		/// <summary>
		/// Keep unknown first: as the zero value, it is what Quality holds in every constructor
		/// that does not set it.
		/// </summary>
		unknown,
		Low,
		medium,
		high
	}
	/// <summary>
	/// The name of the image.
	/// </summary>
	public string Name;
	/// <summary>
	/// The image rect.
	/// </summary>
	public UnityEngine.Rect Bounds;
	/// <summary>
	/// Whether this entry is enabled.
	/// </summary>
	public bool IsEnabled;
	/// <summary>
	/// The quality.
	/// </summary>
	public QualityLevel Quality;
	// The older names (OverlayElement) that ImageBlueCat.JsonSettingsWriter.cs still reads.
	public string name { get { return Name; } }
	public bool active { get { return IsEnabled; } }
	public UnityEngine.Rect rectInImage { get { return Bounds; } }
	public NamedRect(string name, UnityEngine.Rect bounds, bool isEnabled = false) {
		Name = name;
		Bounds = bounds;
		IsEnabled = isEnabled;
	}
	/// <summary>
	/// Bounds stays an all-zero rect and IsEnabled stays false.
	/// </summary>
	public NamedRect(string name, string quality) {
		Name = name;
		// quality must not be null, since Equals is called on it. Matching ignores case, so "LOW"
		// and "Low" both give Low, and any other text falls through to unknown.
		if (quality.Equals("low", System.StringComparison.OrdinalIgnoreCase)) {
			Quality = QualityLevel.Low;
		}
		else if (quality.Equals("medium", System.StringComparison.OrdinalIgnoreCase)) {
			Quality = QualityLevel.medium;
		}
		else if (quality.Equals("high", System.StringComparison.OrdinalIgnoreCase)) {
			Quality = QualityLevel.high;
		}
		else {
			Quality = QualityLevel.unknown;
		}
	}
	public NamedRect(string name, bool isEnabled = false) {
		Name = name;
		IsEnabled = isEnabled;
	}
	public NamedRect(string name, float x, float y, float width, float height, bool isEnabled = false) {
		Name = name;
		Bounds = new UnityEngine.Rect(x, y, width, height);
		IsEnabled = isEnabled;
	}
	public NamedRect(UnityEngine.Rect bounds, bool isEnabled = false) {
		Bounds = bounds;
		// Name is set to an empty string here rather than left null.
		Name = "";
		IsEnabled = isEnabled;
	}
	public NamedRect(string name, QualityLevel quality) {
		Name = name;
		Quality = quality;
	}
}
