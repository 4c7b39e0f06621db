/*
 * Stores command programs as XML files in a local behaviour folder and converts them into the
 * robot's binary formats. A program is a UserData object. Each CommandStr entry holds one group of
 * '#'-separated command names. SaveFile and LoadFile round-trip a program through SerializeObject,
 * CreateXML, LoadXML and DeserializeObject, and the static _data string carries the text between
 * those steps. SaveDeviceDataFile encodes the groups into a command file using CommandToByte and
 * CommandToInt, and SaveAudioRecordDataFile packs recorded .a18 sounds into one audio file. Each
 * copies its result to a temp file and writes it to flash when DinoHardwareCommand reports a
 * connection. The encoders read the shared static fields robotType, deviceType and
 * audioRecordIndex.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// XmlSerializer persists the public CommandStr property. SaveDeviceDataFile later splits each
/// entry on '#' and only reads entries from index 1 on.
/// </summary>
[Serializable]
public class UserData
{
    private string[] _commandStr;

    // INITIALIZE
    public UserData()
    {
    }

    public string[] CommandStr { get { return this._commandStr; } set { this._commandStr = value; } }
}

public static class FileIO
{
    /// <summary>
    /// The numeric value of this enum is what SaveDeviceDataFile passes as the last argument of the
    /// flash erase, write and verify calls for the command file.
    /// </summary>
    public enum DEVICE_TYPE
    {
        ROBOT = 0x1e0000
    };

    public enum RobotType
    {
        RED,
        GREEN,
        BLUE
    };

    /// <summary>
    /// Chooses which sound list getSoundIndex searches first. It is read during every encode, so it
    /// must be set before SaveDeviceDataFile runs.
    /// </summary>
    public static RobotType robotType = RobotType.RED;

    public static string applicationDataPath = UnityEngine.Application.dataPath;
    /// <summary>
    /// Every folder path starts with '.', so all of them are relative to the process's current
    /// working directory.
    /// </summary>
    public static string _FileLocation = "." + Path.DirectorySeparatorChar + "Micronoids" + Path.DirectorySeparatorChar + "Behaviour";
    /// <summary>
    /// This is a prefix for Resources.Load paths, so it uses '/' rather than the platform
    /// separator.
    /// </summary>
    public static string _DefaultAudioLocation = "Sounds/";
    public static string _TempFileLocation = "." + Path.DirectorySeparatorChar + "Micronoids";
    public static string RobotUpdaterPathLocation = "." + Path.DirectorySeparatorChar + "Micronoids" + Path.DirectorySeparatorChar + "software_path.txt";
    public static string LanguageIDPathLocation = "." + Path.DirectorySeparatorChar + "Micronoids" + Path.DirectorySeparatorChar + "languageID.txt";

    /// <summary>
    /// Holds the XML text between LoadXML and LoadFile, and between SerializeObject and CreateXML
    /// inside SaveFile. Every caller shares it, so these pairs must not interleave.
    /// </summary>
    private static string _data;

    private static string extension = ".bh";

    public static DEVICE_TYPE deviceType = DEVICE_TYPE.ROBOT;

    public static int FLASH_AUDIO_SIZE = 0x70000; // 458752, 448k
    public static int FLASH_AUDIO_OFFSET = 0x180000; // 1.5M
    /// <summary>
    /// SaveAudioRecordDataFile refuses to flash an audio file larger than this and returns -2
    /// before any flash call.
    /// </summary>
    public static int FLASH_AUDIO_SIZE_MAX = 0x60000; // 393216, 384k

    /// <summary>
    /// Running number for recorded sounds. CommandToByte adds it to 0x80 and then increments it.
    /// SaveDeviceDataFile resets it to 0, so each encoded program numbers its recordings from 0x80.
    /// </summary>
    static byte audioRecordIndex = 0;

    /// <summary>
    /// Runs before the first use of any FileIO member and makes sure both working folders exist.
    /// CreateDirectory also creates any missing parent folders.
    /// </summary>
    static FileIO()
    {
        if( !Directory.Exists( _FileLocation ))
        {
            Directory.CreateDirectory( _FileLocation );
        }

        if( !Directory.Exists( _TempFileLocation ))
        {
            Directory.CreateDirectory( _TempFileLocation );
        }
    }

    public static void SetDeviceType(DEVICE_TYPE type)
    {
        deviceType = type;
    }

    /// <summary>
    /// Reads "&lt;name&gt;.bh" into _data and then deserializes it. The caller passes the name
    /// without the extension, and an empty file yields null.
    /// </summary>
    public static string[] LoadFile(string _Filename)
    {
        LoadXML(_Filename + extension);
        if (_data != string.Empty)
        {
            UserData _userData = FileIO.DeserializeObject(_data) as UserData;

            return _userData.CommandStr;
        }
        return null;
    }

    /// <summary>
    /// Serializes userData to XML and writes it into the behaviour folder, replacing any file with
    /// that name. Unlike LoadFile it appends no extension, so the caller must supply the full file
    /// name.
    /// </summary>
    public static void SaveFile(string _Filename, UserData userData)
    {
        _data = FileIO.SerializeObject(userData);
        CreateXML(_Filename, _data);
    }

    // return : -1, Failed to Search,  0, Success

    private static int getSoundIndex(string command, ref byte ret)
    {
        // Only names that start with the 10-character prefix "icn_sound_" are candidates. Any
        // other name fails at once and leaves ret unchanged.
        if (command.IndexOf("icn_sound_") != 0)
        {
            return -1;
        }

        // The current robot's list is searched first, and the matching position plus 16 becomes
        // the code.
        string[] strSounds = MicrophoneRecord.redSound;

        if (robotType == RobotType.RED)
        {
            strSounds = MicrophoneRecord.redSound;
        }
        else if (robotType == RobotType.GREEN)
        {
            strSounds = MicrophoneRecord.greenSound;
        }
        else if (robotType == RobotType.BLUE)
        {
            strSounds = MicrophoneRecord.blueSound;
        }

        // Strips the prefix: "icn_sound_hello" gives "hello", and if "hello" sits at index 2 of
        // the searched list, ret becomes 18.
        string soundName = command.Substring(10, command.Length - 10);

        for (int i = 0; i < strSounds.Length; i++)
        {
            if (soundName.CompareTo(strSounds[i]) == 0)
            {
                ret = (byte)(i + 16);
                return 0;
            }
        }

        // Search again...
        // Default sounds in without current robot type

        for (int k = 0; k < 3; k++)
        {
            // Fallback pass over the red, green and blue lists in that order, so a default sound
            // of another robot type still resolves to its position in its own list plus 16. The
            // first list that contains the name wins.
            if (k == 0)
            {
                strSounds = MicrophoneRecord.redSound;
            }
            else if (k == 1)
            {
                strSounds = MicrophoneRecord.greenSound;
            }
            else if (k == 2)
            {
                strSounds = MicrophoneRecord.blueSound;
            }

            soundName = command.Substring(10, command.Length - 10);

            for (int i = 0; i < strSounds.Length; i++)
            {
                if (soundName.CompareTo(strSounds[i]) == 0)
                {
                    ret = (byte)(i + 16);
                    return 0;
                }
            }
        }

        // No list contains the name, so CommandToByte treats it as a recorded sound.
        return -1;
    }

    /// <summary>
    /// Maps one command name to a one-byte code. Movement, bump, stop, listen and look commands get
    /// fixed codes 1 to 10. Known sounds get 16 and up, and recorded sounds 0x80 and up. Inputs get
    /// 0x60, 0x61 or 0x66, and timer, eyes and comair commands use their numeric suffix. Unknown
    /// names give 0, as does every name when deviceType is not ROBOT.
    /// </summary>
    public static byte CommandToByte(string command)
    {
        byte val = 0;

        if (deviceType == DEVICE_TYPE.ROBOT)
        {
            if (command.CompareTo("icn_output_moveforward") == 0)
            {
                val = 1;
            }
            else if (command.CompareTo("icn_output_turn90r") == 0)
            {
                val = 2;
            }
            else if (command.CompareTo("icn_output_turn90l") == 0)
            {
                val = 3;
            }
            else if (command.CompareTo("icn_output_turn180r") == 0)
            {
                val = 4;
            }
            else if (command.CompareTo("icn_output_turn180l") == 0)
            {
                val = 5;
            }
            else if (command.CompareTo("icn_sensor_bump") == 0)
            {
                val = 6;
            }
            else if (command.CompareTo("icn_output_stop") == 0)
            {
                val = 7;
            }
            else if (command.CompareTo("icn_sensor_listen") == 0)
            {
                val = 8;
            }
            else if (command.CompareTo("icn_command_lookL") == 0)
            {
                val = 9;
            }
            else if (command.CompareTo("icn_command_lookR") == 0)
            {
                val = 10;
            }
            else if (getSoundIndex(command, ref val) == 0)
            {
                // do nothing, val is modified
            }
            else if (command.IndexOf("icn_sound_") == 0)
            {
                // Any sound name not found in a default list is a recording. Codes are handed out
                // in call order: after a reset the first recording gets 0x80 and the next gets
                // 0x81. The same name gets a new code each time it appears.
                int RecordSoundBase = 0x80;

                val = (byte)(RecordSoundBase + audioRecordIndex);
                audioRecordIndex++;
            }
            else if (command.CompareTo("icn_input_btn") == 0)
            {
                val = 0x60;
            }
            else if (command.CompareTo("icn_input_sound") == 0)
            {
                val = 0x61;
            }
            else if (command.IndexOf("icn_input_servo") == 0)
            {
                // Matches by prefix, so every servo variant encodes to the same code and its
                // suffix is never read.
                val = 0x66;
            }
            else if (command.IndexOf("icn_output_timer") == 0)
            {
                // The value is whatever follows the last '_'. "icn_output_timer_30" gives 30, and
                // "icn_output_timer_300" is clamped to 240. A non-numeric suffix makes Int32.Parse
                // throw.
                int index1 = command.LastIndexOf('_');
                int tempval = Int32.Parse(command.Substring(index1 + 1, command.Length - (index1 + 1)));

                if (tempval > 240)
                    tempval = 240;

                val = (byte)(tempval);
            }
            else if (command.IndexOf("icn_output_eyes") == 0)
            {
                // Same suffix parsing. In the default unchecked context the byte cast keeps only
                // the low 8 bits, so 300 becomes 44. SaveDeviceDataFile routes eyes commands to
                // CommandToInt instead of this branch.
                int index1 = command.LastIndexOf('_');
                int tempval = Int32.Parse(command.Substring(index1 + 1, command.Length - (index1 + 1)));

                val = (byte)(tempval);
            }
            else if (command.IndexOf("icn_output_comair") == 0)
            {
                // Comair output and comair input both use the numeric suffix itself as the code,
                // truncated to a byte like the eyes value.
                int index1 = command.LastIndexOf('_');
                int tempval = Int32.Parse(command.Substring(index1 + 1, command.Length - (index1 + 1)));

                val = (byte)(tempval);
            }
            else if (command.IndexOf("icn_input_comair") == 0)
            {
                int index1 = command.LastIndexOf('_');
                int tempval = Int32.Parse(command.Substring(index1 + 1, command.Length - (index1 + 1)));

                val = (byte)(tempval);
            }
        }

        return val;
    }

    /// <summary>
    /// Returns the full numeric suffix of an eyes command so SaveDeviceDataFile can store it in two
    /// bytes. Every other name gives 0.
    /// </summary>
    public static int CommandToInt(string command)
    {
        int val = 0;

        if (deviceType == DEVICE_TYPE.ROBOT)
        {
            if (command.IndexOf("icn_output_eyes") == 0)
            {
                int index1 = command.LastIndexOf('_');
                val = Int32.Parse(command.Substring(index1 + 1, command.Length - (index1 + 1)));
            }
        }

        return val;
    }

    /// <summary>
    /// Encodes userData into the binary command file and writes it to the behaviour folder. When a
    /// robot is connected it also flashes the file and returns the verify result; otherwise it
    /// returns false after saving locally. totalGroup and totalCommand only size the buffer.
    /// </summary>
    public static bool SaveDeviceDataFile(string _Filename, UserData userData, int totalGroup, int totalCommand)
    {
        // Recorded-sound codes restart at 0x80 for every program written.
        audioRecordIndex = 0;

        // The buffer size comes from the caller's counts. With totalGroup 3 and totalCommand 4,
        // packetLength is 6 + 12 + 8 = 26 and fileLength is 6 + 52 = 58. New arrays are
        // zero-filled, so bytes the loop never reaches stay 0 between the last group and the tail.
        int packetLength = 6 + totalGroup * 4 + totalCommand * 2;
        int fileLength = 6 + packetLength * 2;

        byte[] fileContent = new byte[fileLength];

        // =====================================================
        // COMMAND FILE : FILE HEADER
        fileContent[0] = 0xad;
        fileContent[1] = 0xde;
        fileContent[2] = 0x00;
        fileContent[3] = 0x90;

        // =====================================================
        // COMMAND FILE : FILE TAIL
        fileContent[fileLength - 2] = 0x00;
        fileContent[fileLength - 1] = 0x80;


        // Groups start right after the 4-byte header. The tail sits at the fixed end of the buffer
        // however much of it the groups fill.
        int index = 4;

        // Entry 0 of CommandStr is never encoded. Only entries 1 to totalGroup-1 are written, each
        // framed by 0x64,0x90 at the start and 0x65,0x90 at the end.
        for (int g = 1; g < totalGroup; g++)
        {
            // GROUP BEGIN
            fileContent[index++] = 0x64;
            fileContent[index++] = 0x90;

            // Each '#'-separated name becomes a 2-byte pair of code and kind byte, except eyes
            // commands, which take 4 bytes. An empty group string still splits into one empty
            // name, which encodes as code 0.
            string[] tempComps = userData.CommandStr[g].Split("#"[0]);

            for(int i=0;i<tempComps.Length;i++)
            {
                if (tempComps[i].IndexOf("icn_output_eyes") == 0)
                {
                    // Eyes record: 0x00, 0x92, then the value with the low byte first, so 300 is
                    // written as 0x2C, 0x01.
                    fileContent[index++] = 0x00;
                    fileContent[index++] = 0x92;

                    int val = CommandToInt(tempComps[i]);

                    fileContent[index++] = (byte)(val & 0xff);
                    fileContent[index++] = (byte)((val & 0xff00) >> 8);
                }
                else
                {
                    fileContent[index++] = CommandToByte(tempComps[i]);

                    // The second byte marks the kind of the first: 0x91 follows a timer value and
                    // 0x90 follows every other code.
                    if (tempComps[i].IndexOf("icn_output_timer") == 0)
                    {
                        fileContent[index++] = 0x91;
                    }
                    else
                    {
                        fileContent[index++] = 0x90;
                    }
                }
            }

            fileContent[index++] = 0x65;
            fileContent[index++] = 0x90;
            // GROUP END
        }

        // The local copy is always written, whether or not a robot is connected.
        File.WriteAllBytes(_FileLocation + Path.DirectorySeparatorChar + _Filename, fileContent);

        // DOWNLOAD TO DEVICE
        if (DinoHardwareCommand.isConnect)
        {
            Debug.Log("SELECT FLASH RET : " + DinoHardwareCommand.selectFlash());
            // The erase and write results are only logged; the verify result alone decides the
            // return value.
            Debug.Log("ERASE FLASH RET : " + DinoHardwareCommand.eraseFlash(3029, (int)deviceType));

            string _sourceLocation = _TempFileLocation + Path.DirectorySeparatorChar + "temp.dt";
            // Flashing uses a temp copy that overwrites any earlier temp.dt. Its size is read back
            // from that copy and passed to verify.
            File.Copy(_FileLocation + Path.DirectorySeparatorChar + _Filename, _sourceLocation, true);

            bool fileExists = (new FileInfo(_sourceLocation)).Exists;
            int size = 0;
            if (fileExists)
            {
                size = (int)((new FileInfo(_sourceLocation)).Length);
            }

            Debug.Log("WRITE FLASH RET : " + DinoHardwareCommand.write(_sourceLocation, (int)deviceType));

            bool ret = DinoHardwareCommand.verify(_sourceLocation, size, (int)deviceType);
            Debug.Log("VERIFY FLASH RET : " + ret);

            return ret;
        }

        return false;
    }

    // Success, return 0
    // Failed to connect, return -1
    // Too Many Record Audio Files, return -2

    public static int SaveAudioRecordDataFile(string _Filename, ArrayList audioList)
    {
        // =====================================================
        // RECORD AUDIO DATA : FILE CONTENT

        if (audioList != null && audioList.Count != 0)
        {
            // Nothing is written when the list is null or empty, so the download below then reuses
            // whatever audio file of this name is already on disk.
            int totalAudio = audioList.Count; // 4 Bytes, int

            int[] audioFilesSize = new int[audioList.Count];

            // files number = 4 Bytes ( int )
            // file count * 4 Bytes, offset of each file content, int
            // files content

            for (int i = 0; i < audioList.Count; i++)
            {
                // audio asset file ext .a18
                FileInfo fi = new FileInfo(MicrophoneRecord._AudioFileLocation + (string)audioList[i] + ".a18");
                // Sizes are collected up front because every offset must be written before any
                // file body.
                audioFilesSize[i] = (int)(fi.Length);
            }

            // FileMode.Create truncates an existing file with the same name.
            BinaryWriter writer = new BinaryWriter(File.Open(_FileLocation + Path.DirectorySeparatorChar + _Filename,  FileMode.Create));

            // files number
            int fileOffset = 0;                            // offset of the next file content

            writer.Write(totalAudio);
            // The first body starts after the count and the offset table. With two files of 100
            // and 200 bytes, the offsets are 12 and 112 and the output is 312 bytes. BinaryWriter
            // writes each int little-endian.
            fileOffset = 4 + totalAudio * 4;

            for (int i = 0; i < totalAudio; i++)
            {
                writer.Write(fileOffset);
                fileOffset += audioFilesSize[i];
            }

            for (int i = 0; i < totalAudio; i++)
            {
                // audio asset file ext .a18
                byte[] fileContent = File.ReadAllBytes(MicrophoneRecord._AudioFileLocation + (string)audioList[i] + ".a18");

                // Bodies are appended in list order, which is the order the offsets above assume.
                writer.Write(fileContent);
            }

            writer.Close();
        }

        // DOWNLOAD TO DEVICE
        if (DinoHardwareCommand.isConnect)
        {
            string _sourceLocation = FileIO._TempFileLocation + Path.DirectorySeparatorChar + "temp.ad";

            // Checks the packed file in the behaviour folder, which may be left over from an
            // earlier save when no list was given.
            bool fileExists = (new FileInfo(_FileLocation + Path.DirectorySeparatorChar + _Filename)).Exists;

            if ( fileExists ) //have audio file to use
            {
                File.Copy(_FileLocation + Path.DirectorySeparatorChar + _Filename, _sourceLocation, true);

                fileExists = (new FileInfo(_sourceLocation)).Exists;
                int size = 0;
                if (fileExists)
                {
                    size = (int)((new FileInfo(_sourceLocation)).Length);
                }

                // The limit is checked on the temp copy before any flash call, so an oversized
                // file returns -2 and nothing is erased. This check only runs when a robot is
                // connected.
                if (size >  FLASH_AUDIO_SIZE_MAX)
                {
                    return -2;
                }
                else
                {
                    Debug.Log("SELECT FLASH RET1 : " + DinoHardwareCommand.selectFlash());
                    // Audio goes to FLASH_AUDIO_OFFSET, in the argument position where the command
                    // file uses deviceType's value. The step results are only logged, and verify
                    // alone sets the return code.
                    Debug.Log("ERASE FLASH RET1 : " + DinoHardwareCommand.eraseFlash(size, FLASH_AUDIO_OFFSET));
                    Debug.Log("WRITE FLASH RET1 : " + DinoHardwareCommand.write(_sourceLocation, FLASH_AUDIO_OFFSET));

                    bool ret = DinoHardwareCommand.verify(_sourceLocation, size, FLASH_AUDIO_OFFSET);
                    Debug.Log("VERIFY FLASH RET1 : " + ret);

                    if (ret)
                    {
                        return 0;
                    }
                    else
                        return -1;
                }
            }

            // A robot is connected but no audio file exists. This counts as success, so the caller
            // can still write the command file.
            return 0;
        }

        // Not being connected is reported as -1, the same code as a failed verify.
        return -1;
    }

    /// <summary>
    /// Picks the next default name by reading the two characters before ".bh" in each file name as
    /// a number. For example, "MY PROGRAM 07.bh" counts as 7 and the result is "MY PROGRAM 08".
    /// Names whose two characters are not digits, or too short to hold two, are ignored, and an empty
    /// folder gives "MY PROGRAM 01".
    /// </summary>
    public static string NewFileName()
    {
        DirectoryInfo dirInfo = new DirectoryInfo(_FileLocation);

        FileInfo[] dirFiles = dirInfo.GetFiles("*" + extension);

        int topIndex = 0;

        foreach (FileInfo fileInfo in dirFiles)
        {
            int index = fileInfo.Name.IndexOf(extension);
            string strNumber = index < 2 ? string.Empty : fileInfo.Name.Substring(index - 2, 2);

            int fIndex;

            if (Int32.TryParse(strNumber, out fIndex))
            {
                if (fIndex > topIndex)
                    topIndex = fIndex;
            }
        }

        string newName = "MY PROGRAM " + (++topIndex).ToString("D2");

        return newName;
    }

    /// <summary>
    /// Compares filename, extension included, with file names in the behaviour folder for type 0,
    /// or with the recording folder's .wav files for any other type. Returns true on the first
    /// exact match.
    /// </summary>
    public static bool IsDuplicatedFile(string filename, int type)
    {
        DirectoryInfo dirInfo;
        FileInfo[] dirFiles;

        bool isDuplicated = false;

        // Behaviour Logic File
        if (type == 0)
        {
            dirInfo = new DirectoryInfo(_FileLocation);
            dirFiles = dirInfo.GetFiles("*" + extension);
        }
        else    // Record Audio File
        {
            dirInfo = new DirectoryInfo(MicrophoneRecord._AudioFileLocation);
            dirFiles = dirInfo.GetFiles("*.wav");
        }

        foreach (FileInfo fileInfo in dirFiles)
        {
            if (filename.CompareTo(fileInfo.Name) == 0)
            {
                isDuplicated = true;
                break;
            }
        }

        return isDuplicated;
    }

    /// <summary>
    /// Lists saved program names without ".bh" in pages of eight, or returns null when there are
    /// none. page_num is count / 8 + 1, so 10 files give 2 pages holding 8 and 2 names, filled in
    /// the order GetFiles returns them.
    /// </summary>
    public static string[][] getBehaviourFile()
    {
        string[][] list;

        DirectoryInfo dirInfo = new DirectoryInfo(_FileLocation);
        FileInfo[] dirFiles = dirInfo.GetFiles("*" + extension);

        int page_num;
        
        if (dirFiles.Length == 0)
        {
            page_num = 0;
        }
        else
        {
            page_num = (dirFiles.Length / 8) + 1;
        }

        if (page_num == 0)
        {
            list = null;
        }
        else
        {
            list = new string[page_num][];

            for (int i = 0; i < page_num; i++)
            {
                if (i == page_num - 1)
                {
                    list[i] = new string[dirFiles.Length - (8 * (page_num - 1))];
                }
                else
                {
                    list[i] = new string[8];
                }
            }

            int ii = 0;
            int pi = 0;

            foreach (FileInfo fileInfo in dirFiles)
            {
                // Drops the 3-character ".bh" extension.
                list[pi][ii] = fileInfo.Name.Substring(0, fileInfo.Name.Length - 3);

                ii++;
                if (ii == 8)
                {
                    ii = 0;
                    pi++;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// The parameter, not the static robotType, chooses which Resources text asset
    /// "Sounds/&lt;color&gt;_filelist" to read, and the red list is the fallback. Each line is
    /// returned with everything from its last '.' removed. So "hello.wav" becomes "hello", and a
    /// trailing carriage return is removed along with the extension.
    /// </summary>
    public static string[] getDefaultSoundFile(RobotType robotType)
    {
        ArrayList alSounds = new ArrayList();

        string[] strSounds;

        TextAsset asset = Resources.Load(_DefaultAudioLocation + "red_filelist") as TextAsset;

        if (robotType == RobotType.RED)
        {
            asset = Resources.Load(_DefaultAudioLocation + "red_filelist") as TextAsset;
        }
        else if (robotType == RobotType.GREEN)
        {
            asset = Resources.Load(_DefaultAudioLocation + "green_filelist") as TextAsset;
        }
        else if (robotType == RobotType.BLUE)
        {
            asset = Resources.Load(_DefaultAudioLocation + "blue_filelist") as TextAsset;
        }

        List<string> tempStrings = new List<string>(asset.text.Split('\n'));

        strSounds = new string[tempStrings.Count];

        for (int i = 0; i < tempStrings.Count; i++)
        {
            strSounds[i] = tempStrings[i].Substring(0, tempStrings[i].LastIndexOf('.'));
        }

        return strSounds;
    }

    // Helper Method
    public static string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    public static byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    /// <summary>
    /// Serializes as UserData whatever pObject's declared type is. It writes UTF-8 XML into memory
    /// and decodes the bytes back into a string for CreateXML.
    /// </summary>
    public static string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }

    /// <summary>
    /// Reverses SerializeObject: re-encodes the string as UTF-8 and reads it with XmlResolver set
    /// to null, so external references in the text are not resolved.
    /// </summary>
    public static object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        readerSettings.XmlResolver = null;
        return xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
    }

    /// <summary>
    /// Deletes any existing file first and then writes the text, so the file holds only the new
    /// content. The _data parameter shadows the static field with the same name.
    /// </summary>
    public static void CreateXML(string _FileName, string _data)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(_FileLocation + Path.DirectorySeparatorChar + _FileName);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            t.Delete();
            sw = t.CreateText();
        }
        sw.Write(_data);
        sw.Close();
    }

    /// <summary>
    /// Stores the whole file in the shared _data field instead of returning it. File.OpenText
    /// throws if the file is missing.
    /// </summary>
    public static void LoadXML(string _FileName)
    {
        StreamReader r = File.OpenText(_FileLocation + Path.DirectorySeparatorChar + _FileName);

        string _info = r.ReadToEnd();
        r.Close();
        _data = _info;
    }

    /// <summary>
    /// Returns the path written in RobotUpdaterPathLocation when that file exists, else a fixed
    /// absolute path.
    /// </summary>
    public static string LoadRobotUpdaterPath()
    {
        if (File.Exists(RobotUpdaterPathLocation))
        {
            return File.ReadAllText(RobotUpdaterPathLocation).Trim();
        }

        FileInfo fInfo = new FileInfo("/Applications/Robot Updater Software.app/Contents/MacOS/ZentevelidFirmwareUpdate");

        return fInfo.FullName;
    }

    /// <summary>
    /// Reads the first line of languageID.txt, as written by SaveLanguageID, and parses it. A
    /// missing file or a non-numeric line throws.
    /// </summary>
    public static int LoadLanguageID()
    {
        StreamReader r = new StreamReader(LanguageIDPathLocation);
        string _id = r.ReadLine();
        r.Close();

        return Int32.Parse(_id);
    }

    /// <summary>
    /// Overwrites the file with the ID on a single line.
    /// </summary>
    public static void SaveLanguageID(int languageID)
    {
        StreamWriter w = new StreamWriter(LanguageIDPathLocation);
        w.WriteLine(languageID);
        w.Close();
    }
}
