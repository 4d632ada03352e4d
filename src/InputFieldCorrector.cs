using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_InputField))]//For must have
public class InputFieldCorrector : MonoBehaviour
{
	//Sets field value into range when input field looses focus
	//This script wants public methods to link with "On value changed and on end edit"
	
	
	private TMP_InputField field;
	public float minumumValue = 0;
	public float maximumValue = 180;
	public float specialValue = 0;//This value denotes invalid value to set (nullptr) value inputfield that can't setted
	
	
	public void CorrectField()
	{
		float cachedValue = 0;
		// Starts at 0, so unparsed text likely ends up as 0.
		Parsers.parseFloat(field.text, ref cachedValue, "CorrectField");
		
		// Checked before the range tests, so the marker survives even when it lies outside
		// minimum..maximum; with defaults of 0 and 0..180 it is kept anyway.
		if (cachedValue == specialValue)
		{
			//Do not changes, leave special value as it is
			cachedValue = specialValue;
		}
		else if (cachedValue < minumumValue)
		{
			cachedValue = minumumValue;
		}
		else if (cachedValue > maximumValue)
		{
			cachedValue = maximumValue;
		}

		// Rewrites the text even when unchanged.
		field.text = cachedValue.ToString();
	}//CorrectField

	// Start is called before the first frame update
	void Start()
	{
		field = GetComponent<TMP_InputField>();
	}//End Start
}//InputFieldCorrector
