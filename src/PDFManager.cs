/*
 * Opens one of two PDFs in the PDF folder under Application.dataPath via Application.OpenURL,
 * chosen by an int from a UI event.
 */
using UnityEngine;

using UnityEngine.UI;

public class PDFManager : MonoBehaviour
{
    public enum PDFType
    {
        Dreiecke,
        LineareFunktionen,
    }

    public static string PDFFolderPath()
    {
        return Application.dataPath + "/PDF";
    }


    /// <summary>
    /// Other ints open nothing.
    /// </summary>
    public void showPDF(int pdfTypeInt)
    {
        if(pdfTypeInt == (int)PDFType.Dreiecke)
        {
            Application.OpenURL(PDFFolderPath() + "/DreieckPDF.pdf");
        }
        if(pdfTypeInt == (int)PDFType.LineareFunktionen)
        {
            Application.OpenURL(PDFFolderPath() + "/LineareFunktionen.pdf");
        }
    }
}
