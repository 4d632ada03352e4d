using TMPro;
using UnityEngine;

// Description of what is achieved by calling this function:
// 1. Filter Invalid Inputs: The function checks if the entered character is in a specified list of unacceptable characters. If it is, then the character is not added to the input field.
// 2. Add Valid Inputs: If the character is valid, it is added to the input field at the cursor position. Also, the cursor position is updated.
// 3. Return Valid Input: Finally, the function returns the added character.
public class FileNameInputValidator : TMP_InputValidator
{
    public override char Validate(ref string text, ref int pos, char ch)
    {
        if ("<>:\"/\\|?*\t".Contains(ch))// characters not allowed in file names
        {
            // Returning '\0' leaves text and pos untouched, so the character is dropped.
            return '\0';
        }
        // The validator must insert the character and move the caret itself, or the accepted
        // character never appears.
        text = text.Insert(pos, ch.ToString());
        pos++;
        return ch;
    }
}
