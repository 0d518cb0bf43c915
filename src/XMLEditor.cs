using System.Xml;
using UnityEngine;
using UnityEditor;
using System;
using System.Diagnostics;
public class XMLEditor : EditorWindow
{
    public string path;
    public static string processPath;

    /// <summary>
    /// Adds the window to the menu. GetWindow reuses an open window if one exists.
    /// </summary>
    [MenuItem("Zero Knowledge Tools / XML Editor")]

    static void NewMenuOption()
    {
        EditorWindow window = GetWindow(typeof(XMLEditor));
        window.Show();
    }

    void OnGUI()
    {
        if(GUILayout.Button("Executable file"))
        {
            path = EditorUtility.OpenFilePanel("Open XML editor", "", "exe");
        }
        GUILayout.Label("Xml editor path", EditorStyles.boldLabel);
        // Open launches whatever processPath holds, which is the value of this field, kept in path.
        processPath = path = EditorGUILayout.TextField("Executable path", path);
        if (GUILayout.Button("Open"))
        {
            OpenXML();
        }
    }

    void OpenXML()
    {
        // A failed start is caught and logged to the editor's console, so the window keeps working.
        try
        {
            using Process p = new Process();
            // Starts the executable with no arguments, so no file is passed to it.
            p.StartInfo.FileName = processPath;
            p.Start();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e);
        }
    }
}
