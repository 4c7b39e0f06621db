/*
 * Turns the editor's slot layout into a saved program, downloads it to the robot, and reports the
 * outcome in a translated message. Each child of palletteDrops is one group. Its Slot items are
 * read in order and their names joined into one string, so CommandStr entry i is the i-th group.
 * EnableBehaviourPanel re-downloads a previously loaded program directly if it is unchanged;
 * otherwise it opens the name panel so ButtonTick can save, pack recordings and flash under a
 * chosen name. The main component on the main camera holds the shared lastLoadFilename and
 * languageID.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using SpriteColor;
using System.IO;

public class GameSaveLoad : MonoBehaviour {
    //annotation about file saving:
    //file content: public class UserData
    // a string array that stores each column's commands, the commands of a column joined using #

    public Transform palletteDrops;





    public GameObject behaviourPanel;
    public InputField inputField;

    public GameObject messagePanel;
    public Text messageLabel;

    public GameObject behaviourOverwritePanel;
    public Text overwriteLabel;

    public void ButtonClose()
    {
        behaviourPanel.SetActive(false);
    }

    public void MessagePanelButtonClose()
    {
        messagePanel.SetActive(false);
    }

    /// <summary>
    /// A sound icon counts as a recording unless its name after the 10-character "icn_sound_"
    /// prefix is in MicrophoneRecord.defaultSound. A non-sound icon never counts.
    /// </summary>
    bool IsRecordAudio(string name)
    {
        if (name.IndexOf("icn_sound_") != 0)
        {
            return false;
        }

        name = name.Substring(10, name.Length - 10);

        for (int i = 0; i < MicrophoneRecord.defaultSound.Length; i++)
        {
            if (name.CompareTo(MicrophoneRecord.defaultSound [i]) == 0)
            {
                return false;
            }
        }

        return true;
    }

    public void CloseBehaviourOverwritePanel()
    {
        behaviourOverwritePanel.SetActive(false);
    }

	/// <summary>
	/// Saves under the typed name and tries to download. With overwrite false, an existing
	/// "&lt;name&gt;.bh" opens the overwrite panel and stops. Calling again with overwrite true
	/// skips that check.
	/// </summary>
	public void ButtonTick(bool overwrite)
    {
        if (inputField.text.Length == 0)
        {
            messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Filenameisempty"];
            messagePanel.SetActive (true);
            return;
        }

        // The XML program, the command file and the audio file share the typed name and differ
        // only in extension.
        string filename = inputField.text + ".bh";
        string devicename = inputField.text + ".dt";
        string audioname = inputField.text + ".ad";

        if (overwrite == false && FileIO.IsDuplicatedFile(filename, 0))
        {
            // alert:

            overwriteLabel.text = inputField.text + " already exists.\nDo you want to replace it?";

            behaviourOverwritePanel.SetActive(true);
            return;
        }

        if (overwrite)
        {
            behaviourOverwritePanel.SetActive(false);
        }

        int totalGroup = 0;
        int totalCommand = 0;
        var tempData = new UserData();

        ArrayList tmpList = new ArrayList();

        ArrayList audioList = new ArrayList();

        // Save to File
        foreach (Transform drop in palletteDrops.transform)
        {
            // groupCount counts filled slots in this group, while totalGroup counts every group,
            // filled or not.
            int groupCount = 0;

            string groupStr = string.Empty;
            totalGroup ++;

            foreach (Transform child in drop.transform)
            {
                GameObject icon = child.GetComponent<Slot >().item;

                if (icon)
                {
                    groupCount ++;
                    // totalCommand grows by 3 for an eyes icon and by 2 for any other.
                    // SaveDeviceDataFile sizes its buffer from this total.
                    totalCommand ++;

                    // eyes contains 3 bytes data
                    if (icon.name.IndexOf("icn_output_eyes") >= 0)
                    {
                        totalCommand +=2;
                    }
                    else
                    {
                        totalCommand ++;
                    }

                    // A '#' follows an icon as long as fewer icons than the group's slot count
                    // have been seen. So a group with three filled slots a, b, c gives "a#b#c",
                    // and a one-slot group gives just its name.
                    if (drop.transform.childCount > 1 && drop.transform.childCount != groupCount)
                    {
                        groupStr = groupStr + icon.name + "#";
                    }
                    else
                    {
                        groupStr += icon.name;
                    }

                    // All Audio Filename, must store into audioList
                    // icn_sound_filename -> filename, sound + id( 1 byte )

                    if (IsRecordAudio(icon.name))
                    {
                        // Stores the bare recording name. audioList follows group and slot order,
                        // which sets each recording's position in the packed audio file.
                        audioList.Add(icon.name.Substring(10, icon.name.Length - 10));
                    }
                }
            }

            tmpList.Add(groupStr);
        }

        // CommandStr keeps one entry per group, empty ones included, so its indices line up with
        // the groups.
        tempData.CommandStr = new string[tmpList.Count];

        for (int i = 0; i < tmpList.Count; i++)
        {
            tempData.CommandStr[i] = (string)tmpList[i];
        }

        tmpList.Clear();
        tmpList = null;

        FileIO.SaveFile(filename, tempData);

        // Stored without an extension because LoadFile appends ".bh". EnableBehaviourPanel later
        // compares the layout against this save.
        Camera.main.GetComponent<main>().lastLoadFilename = inputField.text;

        // Audio Record Data Downloaded?

        int releaseCode = FileIO.SaveAudioRecordDataFile(audioname, audioList);
        // The command file is built and written only when the audio step returns 0, which needs a
        // connected robot. Without a robot, neither the .dt file nor any flash write is produced.
        bool released = false;

        if (releaseCode == 0)
        {
            released = FileIO.SaveDeviceDataFile(devicename, tempData, totalGroup, totalCommand);
        }

        Camera.main.GetComponent<main>().ResetRobotDinoFileStep();
        Camera.main.GetComponent<main>().InitRobotDinoFileStep();

        behaviourPanel.SetActive(false);

        int languageID = Camera.main.GetComponent<main>().languageID;

        // Messages are chosen in this order: too many recordings, then no robot, then failure of
        // either step, and otherwise success.
        if (releaseCode == -2)
        {
            messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Toomanyrecordedaudiofiles"];
        }
        else if ( ! DinoHardwareCommand.isConnect)
        {
            messageLabel.text = ItemDescription.translation[languageID]["PROGRAMSAVECONNECTROBOTDOWNLOAD"];
        }
        else
        {
            if( (! released) || (releaseCode == -1))
            {
                messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Programfailedtodownload"];
            }
            else if (released)
            {
                messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Programdownloaded"];
            }
        }

        messagePanel.SetActive(true);
    }

    /// <summary>
    /// Does nothing if main reports an empty slot. With no remembered name, it opens the name panel
    /// with a fresh default name.
    /// </summary>
    public void EnableBehaviourPanel()
    {
        if (Camera.main.GetComponent<main>().withEmptySlot())
        {
            return;
        }

        string filename = Camera.main.GetComponent<main>().lastLoadFilename;

        if (string.Compare(filename, string.Empty) != 0)
        {
            // untouched holds the saved group strings. The layout is rebuilt below with the same
            // joining rule as ButtonTick so the two can be compared string by string.
            string[] untouched = FileIO.LoadFile(filename);

            bool modified = false;

            int savedIndex = 0;
            int totalGroup = 0;
            int totalCommand = 0;

            var tempData = new UserData();
            ArrayList tmpList = new ArrayList();

            foreach (Transform drop in palletteDrops.transform)
            {
                int groupCount = 0;

                string groupStr = string.Empty;
                totalGroup++;

                foreach (Transform child in drop.transform)
                {
                    GameObject icon = child.GetComponent<Slot >().item;

                    if (icon)
                    {
                        groupCount++;
                        totalCommand++;

                        // eyes contains 3 bytes data
                        if (icon.name.IndexOf("icn_output_eyes") >= 0)
                        {
                            totalCommand += 2;
                        }
                        else
                        {
                            totalCommand++;
                        }

                        if (drop.transform.childCount > 1 && drop.transform.childCount != groupCount)
                        {
                            groupStr = groupStr + icon.name + "#";
                        }
                        else
                        {
                            groupStr += icon.name;
                        }
                    }
                }

                // savedIndex walks through the saved entries alongside the groups. Having more current
                // groups than saved entries, or any differing string, marks the program as
                // modified.
                if (savedIndex == untouched.Length)
                {
                    modified = true;
                }
                else if (string.Compare(groupStr, untouched[savedIndex++]) != 0)
                {
                    modified = true;
                }

                tmpList.Add(groupStr);
            }

            // The count test also catches having fewer current groups than saved ones, which the
            // loop alone does not. A modified program goes to the name panel instead of being
            // downloaded.
            if ((modified == true) || (tmpList.Count != untouched.Length))
            {
                behaviourPanel.SetActive(true);

                inputField.text = FileIO.NewFileName();
            }
            else
            {
                tempData.CommandStr = new string[tmpList.Count];

                    for (int i = 0; i < tmpList.Count; i++)
                    {
                        tempData.CommandStr[i] = (string)tmpList[i];
                    }

                // Nothing is saved again here. The audio step gets a null list, so it only flashes
                // an audio file already on disk under the remembered name plus ".ad".
                string audioname = filename + ".ad";

                bool released = false;

                int releaseCode = FileIO.SaveAudioRecordDataFile(audioname, null);

                if (releaseCode == 0)
                {
                    // The command file is rewritten from the current layout under the remembered
                    // name.
                    string devicename = filename + ".dt";
                    released = FileIO.SaveDeviceDataFile(devicename, tempData, totalGroup, totalCommand);
                }

                int languageID = Camera.main.GetComponent<main>().languageID;

                    if (releaseCode == -2)
                    {
                        messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Toomanyrecordedaudiofiles"];
                    }
                    else if (! DinoHardwareCommand.isConnect)
                    {
                    // Uses the CONNECTROBOTDOWNLOAD key rather than the save variant that
                    // ButtonTick shows.
                    messageLabel.text = ItemDescription.translation[languageID]["CONNECTROBOTDOWNLOAD"];
                }
                    else
                    {
                        if ((!released) || (releaseCode == -1))
                        {
                            messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Programfailedtodownload"];
                        }
                        else if (released)
                        {
                            messageLabel.text = ItemDescription.translation[Camera.main.GetComponent<main>().languageID]["Programdownloaded"];
                        }
                    }

                    messagePanel.SetActive(true);                
            }

            tmpList.Clear();
            tmpList = null;
        }
        else
        {
            behaviourPanel.SetActive(true);
            inputField.text = FileIO.NewFileName();
        }
    }

    public void FileNameValidation()
    {
        // The caret is passed by reference so main's validator can move it, and it is restored
        // after the text is replaced.
        int cp = inputField.caretPosition;
        inputField.text = Camera.main.GetComponent<main>().fileNameValidation(inputField.text, ref cp);
        inputField.caretPosition = cp;
    }

    void OnGUI()
    {
    }
}
