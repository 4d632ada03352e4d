using System;
using System.IO;
using System.Linq; 
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Crosstales.FB; // Namespace for File Browser
using Crosstales.Common.Util; // Namespace for Singleton

/// <summary>
/// Holds the form for one gallery and moves it to and from one row of a comma-separated file.
/// Column order is positional, so ExportCsv, ImportCSV and the two header rows must list the
/// columns in the same order.
/// </summary>
public class CsvManager : MonoBehaviour
{
    public TMP_InputField nameInputField;
    public TMP_InputField authorInputField;
    public TMP_InputField descriptionInputField;
    public TMP_InputField languageInputField;
    public TMP_InputField minimumAgeInputField;
    public TMP_InputField passwordInputField;
    public TMP_InputField hashtagsInputField;
    public TMP_InputField shortTitleInputField;

    public TMP_InputField dateInputField;
    public TMP_InputField timeInputField;

    public TMP_Dropdown icon1Dropdown;
    public TMP_Dropdown icon2Dropdown;
    public TMP_Dropdown icon3Dropdown;
    public TMP_InputField mainGalleryURLInputField;
    public TMP_InputField mainGalleryMirror1URLInputField;
    public TMP_InputField mainGalleryMirror2URLInputField;
    public TMP_InputField highGalleryURLInputField;
    public TMP_InputField highGalleryMirror1URLInputField;
    public TMP_InputField highGalleryMirror2URLInputField;
    public TMP_InputField thumb1URLInputField;
    public TMP_InputField thumb1Mirror1URLInputField;
    public TMP_InputField thumb1Mirror2URLInputField;
    public TMP_InputField thumb2URLInputField;
    public TMP_InputField thumb2Mirror1URLInputField;
    public TMP_InputField thumb2Mirror2URLInputField;
    public TMP_InputField thumb3URLInputField;
    public TMP_InputField thumb3Mirror1URLInputField;
    public TMP_InputField thumb3Mirror2URLInputField;
    public TMP_InputField thumb16_9URLInputField;
    public TMP_InputField thumb16_9Mirror1URLInputField;
    public TMP_InputField thumb16_9Mirror2URLInputField;
    public TMP_InputField md5HashInputField;
    public TMP_InputField fileSizeInputField;
    public TMP_InputField numberOfImagesInputField;
    public TMP_InputField stringShortTitleInputField; // Corresponds to the 'shortTitle' column

    
    private const string CSV_FILE_EXTENSION = "csv"; 
    public ProjectManager projectManager;
    public TMP_InputField inputFieldAppendCSV; // pass the path to an existing CSV file to append data

    
	void Start()
	{
	}
    // The number of columns the array the CSV file should have
    // if there is mirror file the array returned from the file should have this number of columns
    private const int expectedWordsInLine = 46;
    
    public void ExportCsv()
    {
        // The export folder and file name are both derived from the project file path. For
        // example, "C:\p\Gal.proj" gives "C:/p/Gal/Gal.csv".
        if (string.IsNullOrEmpty(projectManager.projectFileNameAndPath))
        {
            Debug.Log("ExportCsv: save project first as otherwise there is no project folder to export to!");
            return;
        }
        
        
        Debug.Log("ExportCsv to project folder: " + projectManager.projectFileNameAndPath);

        // Get the directory name of the project folder
        string? myDirectoryName = Path.GetDirectoryName(projectManager.projectFileNameAndPath);
        // get project name as filename without extension from projectFileNameAndPath
        string myProjectFileNameWithoutExtension = Path.GetFileNameWithoutExtension(projectManager.projectFileNameAndPath);
        // Create the path to the folder where the CSV file should be saved
        string? myFolderPath = myDirectoryName + "/" + myProjectFileNameWithoutExtension;
        // Backslashes from Path.GetDirectoryName are turned into "/" so the joined path uses a
        // single separator style.
        myFolderPath = myFolderPath.Replace("\\", "/"); // engsure Unix-style path
        // Check if the folder exists and create it if it doesn't exist
        if (!FileHelper.createFolderIfItDoesNotExist(myFolderPath))
        {
            Debug.Log("ExportCsv: was not able to create the folder: " + myFolderPath);
            return;
        }

        // Create the path to the save file
        string filePathForExportCSVNonExistingFileName = myFolderPath + "/" + myProjectFileNameWithoutExtension + "." + CSV_FILE_EXTENSION;
    
        try
        {
            // only add these COLUMN TITLES if we are starting with a new CSV file if the 3d Object does not already exist
            // at that location
            string saveString = string.Empty;

            bool isExistingCSVFilePresent = false;
            string inputFieldAppendCSVPath = inputFieldAppendCSV.text;
            // The merge path is taken only when the field names a file that exists now. An empty
            // or stale path falls back to a fresh export that overwrites the project CSV.
            if ( !String.IsNullOrEmpty(inputFieldAppendCSV.text) &&  File.Exists(inputFieldAppendCSV.text) )
            {
                isExistingCSVFilePresent = true;
            }

            // The title and data-type rows are added only for a fresh file. When merging, the
            // chosen file supplies its own first two lines.
            if (!isExistingCSVFilePresent)
            {
                // add the Generate Gallery COLUMN TITLES and DATA TYPES
                convertEnumColumnTitlesToString(ref saveString);
            }
        
        
        
            // We are using FenvovoCommon list of attributes 
            saveString = saveString + doubleQuoteIfCommaPresent(nameInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(authorInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(descriptionInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(languageInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(minimumAgeInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(passwordInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(hashtagsInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(dateInputField.text) + ",";

            saveString = saveString + doubleQuoteIfCommaPresent(timeInputField.text) + ",";
            // The exported icon value is the option's visible text, not its index. ImportCSV
            // matches on that text, so renaming options breaks round trips of existing files.
            saveString = saveString + doubleQuoteIfCommaPresent(icon1Dropdown.options[icon1Dropdown.value].text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(icon2Dropdown.options[icon2Dropdown.value].text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(icon3Dropdown.options[icon3Dropdown.value].text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(mainGalleryURLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(mainGalleryMirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(mainGalleryMirror2URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(highGalleryURLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(highGalleryMirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(highGalleryMirror2URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb1Mirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb1Mirror2URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb2URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb2Mirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb2Mirror2URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb3URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb3Mirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb3Mirror2URLInputField.text) + ",";
            // Indices 27 to 32 are written empty so the later columns keep the positions that
            // ImportCSV and the header rows expect. ImportCSV skips the same indices.
            saveString = saveString + "" + ","; // skip field: model url
            saveString = saveString + "" + ","; // skip field: model mirror 1 url
            saveString = saveString + "" + ","; // skip field: model mirror 2 url
            saveString = saveString + "" + ","; // skip field: model title
            saveString = saveString + "" + ","; // skip field: model description
            saveString = saveString + "" + ","; // skip field: model password
            saveString = saveString + doubleQuoteIfCommaPresent(md5HashInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(fileSizeInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(numberOfImagesInputField.text) + ",";
            // Index 36 is written empty. ImportCSV skips it and reads thumb16_9 from index 37.
            saveString = saveString + "" + ","; // skip field: next gallery url
        
            saveString = saveString + doubleQuoteIfCommaPresent(thumb16_9URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb16_9Mirror1URLInputField.text) + ",";
            saveString = saveString + doubleQuoteIfCommaPresent(thumb16_9Mirror2URLInputField.text) + ",";
            saveString = saveString + "" + ","; // skip field: vr180LeftRightThumbName16_9
            saveString = saveString + "" + ","; // skip field: vr180LeftRightThumbName16_9Mirror1
            // The short title goes to index 42, which is where ImportCSV reads it back. Index 43
            // after it is written empty.
            saveString = saveString + doubleQuoteIfCommaPresent(shortTitleInputField.text) + ",";
            saveString = saveString + "" + ","; // skip field: shortTitle
            saveString = saveString + "" + ","; // skip field: contentType
            saveString = saveString + "" + ","; // skip field: isHot
            saveString = saveString + "" + ","; // skip field: sharedId
            saveString = saveString + "" + ","; // skip field: isActive
            saveString = saveString + "" + ","; // skip field: modelPath
            saveString = saveString + "" + ","; // skip field: fovx
            saveString = saveString + "" + ","; // skip field: mirrorOn
            saveString = saveString + "" + ","; // skip field: is3dModel
            saveString = saveString + "" + ","; // skip field: callback to invoke next after time 
            // The row ends up with 53 fields, indices 0 to 52, matching the 53 titles and 53 data
            // types written by convertEnumColumnTitlesToString. Because every field, the last one
            // included, is followed by a comma, the row ends with ",\n".
            saveString += "\n";
        
            if (!isExistingCSVFilePresent)
            {
                try
                {
                    // FileShare.ReadWrite lets the file be written while another program, such as
                    // a spreadsheet viewer, has it open.
                    using (FileStream fileStream = new FileStream(filePathForExportCSVNonExistingFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter writer = new StreamWriter(fileStream))
                    {
                        writer.Write(saveString);
                    }
                
                }
                catch (Exception e)
                {
                   
                    Debug.Log("ExportCsv. Exception for " + filePathForExportCSVNonExistingFileName + " " + e.Message);
                }
                // A fresh export is finished here. The merge code below must not run, because it
                // would re-read and rewrite the file.
                return;
            }
            else
            {
                string filePathForExportCSVAppendToThisPath = inputFieldAppendCSVPath;
            
                string[] lines; // Array to hold all lines read from the file

                try
                {
                    // Read the existing content from the file
                    using (FileStream fileStream = new FileStream(filePathForExportCSVAppendToThisPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader reader = new StreamReader(fileStream))
                    {
                        // Splitting on "\n" alone leaves any "\r" at the end of each line. The
                        // later joins use "\n", so those characters are written back unchanged.
                        lines = reader.ReadToEnd().Split(new[] { "\n" }, StringSplitOptions.None);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("ExportCsv. Error reading file " + filePathForExportCSVAppendToThisPath + " : " + e.Message);
                    return;
                }

                // Check if the file has at least two lines (to preserve two header lines)
                if (lines.Length < 2)
                {
                    Debug.Log("ExportCsv. The existing CSV file to append does not contain header lines: " + filePathForExportCSVAppendToThisPath);
                    return;
                }

                // Combine the header lines with the new content
                string[] headerLines = lines.Take(2).ToArray(); // Preserve the first two lines
                string combinedContent = string.Join("\n", headerLines) + "\n"; // Add header lines
                combinedContent += saveString; // Insert the new content after the header lines
                combinedContent += string.Join("\n", lines.Skip(2)); // Append the rest of the existing content

                // Write the combined content to the CSV file in the project folder
                try
                {
                    // The merged result is written to the project folder file, not to the chosen
                    // file, which is only read. FileMode.Create replaces any earlier export at
                    // that path.
                    using (FileStream fileStream = new FileStream(filePathForExportCSVNonExistingFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    using (StreamWriter writer = new StreamWriter(fileStream))
                    {
                        writer.Write(combinedContent);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("ExportCsv. Error writing file " + filePathForExportCSVNonExistingFileName + " : " + e.Message);
                }
            }
        }
        catch (IOException e)
        {
            Debug.Log("ExportCsv. IOException for " + filePathForExportCSVNonExistingFileName + " " + e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("ExportCsv. UnauthorizedAccessException for " + filePathForExportCSVNonExistingFileName + " " + e.Message);
        }
        catch (Exception e)
        {
            Debug.Log("ExportCsv. Exception for " + filePathForExportCSVNonExistingFileName + " " + e.Message);
        }
    }

    /// <summary>
    /// Reads the CSV at the same derived path ExportCsv writes to. If the project path is empty,
    /// this path is built from empty parts and the read fails into the catch.
    /// </summary>
    public void ImportCSV()
    {
        Debug.Log("ImportCSV from project folder");

        // Get the directory name of the project folder
        string? myDirectoryName  = Path.GetDirectoryName(projectManager.projectFileNameAndPath);
            
        // get project name as filename without extension from projectFileNameAndPath
        string myProjectFileNameWithoutExtension = Path.GetFileNameWithoutExtension(projectManager.projectFileNameAndPath);
        // Create the path to the the CSV file export from the UMA project 
        string? myFolderPath = myDirectoryName + "/" + myProjectFileNameWithoutExtension;
        myFolderPath = myFolderPath.Replace("\\", "/");
        string filePathForExportCSV = myFolderPath + "/" + myProjectFileNameWithoutExtension + "." + CSV_FILE_EXTENSION;
        
        string fileContents = string.Empty; //  We will store the file content in a string so we can convert it to a string array. We will then use the array to fill the input fields
        
        // Read the file contents
        try// Open the existing file for reading.
        {
            using (FileStream fileStream = new FileStream(filePathForExportCSV, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fileStream))
            {  
                fileContents = reader.ReadToEnd();
            }
        }
        catch (Exception e)
        {
            Debug.Log("ImportCSV. Exception for " + filePathForExportCSV + " " + e.Message);
            return;
        }

        // Trim the full file content
        string trimmedContentString = fileContents.Trim();

        // Split the file content into lines; then split the data row (the third line, after the
        // title and data-type rows) into words
        // A comma inside a quoted value stays in that value.
        string[] wordsInLine = Regex.Split(trimmedContentString.Split('\n').Skip(2).FirstOrDefault() ?? "", ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

        // Files with too few pieces leave every input field untouched.
        if (wordsInLine.Length < expectedWordsInLine)
        {
            Debug.Log("ImportCSV. ERROR!! wordsInLine.Length: " + wordsInLine.Length + " < expectedWordsInLine " + expectedWordsInLine);
            return;
        }
        else
        { // We are using FenvovoCommon list of attributes 
            // Each value is stripped of one pair of surrounding quotes, reversing
            // doubleQuoteIfCommaPresent, and trimmed of whitespace.
            nameInputField.text              = removeQuotesIfNeeded(wordsInLine[0]);
            authorInputField.text            = removeQuotesIfNeeded(wordsInLine[1]);
            descriptionInputField.text       = removeQuotesIfNeeded(wordsInLine[2]);
            languageInputField.text          = removeQuotesIfNeeded(wordsInLine[3]);
            minimumAgeInputField.text        = removeQuotesIfNeeded(wordsInLine[4]);
            passwordInputField.text          = removeQuotesIfNeeded(wordsInLine[5]);
            hashtagsInputField.text          = removeQuotesIfNeeded(wordsInLine[6]);
            dateInputField.text              = removeQuotesIfNeeded(wordsInLine[7]);
            timeInputField.text              = removeQuotesIfNeeded(wordsInLine[8]);
            setTmpDropdownToString(icon1Dropdown, removeQuotesIfNeeded(wordsInLine[9]));
            setTmpDropdownToString(icon2Dropdown, removeQuotesIfNeeded(wordsInLine[10]));
            setTmpDropdownToString(icon3Dropdown, removeQuotesIfNeeded(wordsInLine[11]));
            mainGalleryURLInputField.text    = removeQuotesIfNeeded(wordsInLine[12]);
            mainGalleryMirror1URLInputField.text = removeQuotesIfNeeded(wordsInLine[13]);
            mainGalleryMirror2URLInputField.text = removeQuotesIfNeeded(wordsInLine[14]);
            highGalleryURLInputField.text    = removeQuotesIfNeeded(wordsInLine[15]);
            highGalleryMirror1URLInputField.text = removeQuotesIfNeeded(wordsInLine[16]);
            highGalleryMirror2URLInputField.text = removeQuotesIfNeeded(wordsInLine[17]);
            thumb1URLInputField.text         = removeQuotesIfNeeded(wordsInLine[18]);
            thumb1Mirror1URLInputField.text  = removeQuotesIfNeeded(wordsInLine[19]);
            thumb1Mirror2URLInputField.text  = removeQuotesIfNeeded(wordsInLine[20]);
            thumb2URLInputField.text         = removeQuotesIfNeeded(wordsInLine[21]);
            thumb2Mirror1URLInputField.text  = removeQuotesIfNeeded(wordsInLine[22]);
            thumb2Mirror2URLInputField.text  = removeQuotesIfNeeded(wordsInLine[23]);
            thumb3URLInputField.text         = removeQuotesIfNeeded(wordsInLine[24]);
            thumb3Mirror1URLInputField.text  = removeQuotesIfNeeded(wordsInLine[25]);
            thumb3Mirror2URLInputField.text  = removeQuotesIfNeeded(wordsInLine[26]);
            // wordsInLine[27] is model URL ignored
            // wordsInLine[28] is model mirror 1 URL ignored
            // wordsInLine[29] is model mirror 2 URL ignore
            // wordsInLine[30] is model title URL ignored
            // wordsInLine[31] is model description URL ignored
            // wordsInLine[32] is model password URL ignored
            md5HashInputField.text           = removeQuotesIfNeeded(wordsInLine[33]);
            fileSizeInputField.text          = removeQuotesIfNeeded(wordsInLine[34]);
            numberOfImagesInputField.text    = removeQuotesIfNeeded(wordsInLine[35]);
            // wordsInLine[36] is nextGalleryUrl  ignored
            thumb16_9URLInputField.text      = removeQuotesIfNeeded(wordsInLine[37]);
            thumb16_9Mirror1URLInputField.text = removeQuotesIfNeeded(wordsInLine[38]);
            thumb16_9Mirror2URLInputField.text = removeQuotesIfNeeded(wordsInLine[39]);
            // wordsInLine[40] is vr180LeftRightThumbName16_9 ignored
            // wordsInLine[41] is vr180LeftRightThumbName16_9Mirror1 ignored           
            shortTitleInputField.text        = removeQuotesIfNeeded(wordsInLine[42]);
        }
    }

    /// <summary>
    /// The chosen path is stored in the input field and used by the next ExportCsv. An empty
    /// initial directory leaves the start folder to the file browser.
    /// </summary>
    public void setExistingCSVFileToAppend()
    {
        // Open the browser and read the path of the chosen file
        string myToOpenWithInitialDirectory = string.Empty;
        inputFieldAppendCSV.text =
             Singleton<FileBrowser>.Instance.OpenSingleFile("Open file", myToOpenWithInitialDirectory, "", new[] {CSV_FILE_EXTENSION});
    }
    /// <summary>
    /// When exporting to CSV we should double quote the output if it contains a comma so it does not appear to csv file reader as a new cell
    /// </summary>
    /// <param name="parseString"></param>
    /// <returns></returns>
    private string doubleQuoteIfCommaPresent(string parseString)
    {
        if (parseString.Contains(','))
        {
            return "\"" + parseString + "\"";
        }

        return parseString;
    }
    
    /// <summary>
    /// Strips exactly one leading and one trailing double quote, and only when both are present. A
    /// single quote character on its own, with length 1, is returned as is because it cannot form a
    /// pair.
    /// </summary>
    private string removeQuotesIfNeeded(string parseString)
    {
        if ( parseString.Length <= 1)
        {
            return parseString.Trim();
        }
        if (parseString.StartsWith('\"') && parseString.EndsWith('\"'))
        {
            return parseString.Substring(1, parseString.Length - 2).Trim();
        }

        return parseString.Trim();
    }
    
   
    // Set a TMP_Dropdown value to a string
    private void setTmpDropdownToString(TMP_Dropdown dropdown, string value)
    {
        int index = dropdown.options.FindIndex(option => option.text == value);
        if (index != -1)
        {
            dropdown.value = index;
        }
    }

    //
    //
    // convert enum back to string column title and string enum column data types
    private void convertEnumColumnTitlesToString(ref string saveString)
    {
        // We only want to add the column titles if this is the first time we are exporting a CSV file
        // Otherwise we would add the column titles twice - which would confuse the CSV file reader
        
        // convert FenvovoCommon.ColumnTitles enum back to string columnTitles
        try
        {
            // Iterate through each enum value from 0 to 52
            for (int i = 0; i <= 52; i++)
            {
                // Get the corresponding title from the dictionary
                if (FenvovoCommon.ColumnTitles.TryGetValue(i, out var title))
                {
                    // Add the title to the string
                    saveString += title;
                }
                else
                {
                    Debug.Log($"Column index {i} does not have a corresponding title.");
                    // A placeholder keeps the column count at 53 even when a title is missing, so
                    // later columns do not shift left.
                    saveString += "Unknown"; // Placeholder for unknown columns
                }

                // Add a comma if it's not the last column
                if (i < 52)
                {
                    saveString += ",";
                }
            }

            // Add a newline at the end of the line
            saveString += "\n";
        }
        catch (System.Exception e)
        {
            // If an exception stops this loop partway, the title row can be left shorter than 53
            // entries and without its newline. The data-type loop below still runs.
            Debug.LogError("An error occurred while processing column names: " + e.Message);
        }


        // convert FenvovoCommon ColumnDataTypes enum to to lookup the data type for each column

        try
        {
            // Iterate through each enum value from 0 to 52
            for (int i = 0; i <= 52; i++)
            {
                // Get the corresponding data type from the dictionary
                if (FenvovoCommon.ColumnDataTypes.TryGetValue(i, out var dataType))
                {
                    // Add the title to the string
                    saveString += dataType;
                }
                else
                {
                    Debug.Log($"Column index {i} does not have a corresponding data type.");
                    // Same placeholder rule as for titles, so the data-type row also stays at 53
                    // entries.
                    saveString += "Unknown"; // Placeholder for unknown column data types
                }

                // Add a comma if it's not the last column
                if (i < 52)
                {
                    saveString += ",";
                }
            }

            // Add a newline at the end of the line
            saveString += "\n";
        }
        catch (System.Exception e)
        {
            Debug.LogError("An error occurred while processing column data types: " + e.Message);
        }


    }
}
