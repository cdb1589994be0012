using UnityEngine;

using UnityEngine.UI;

public class PDFManager : MonoBehaviour
{
    public enum PDFType
    {
        Dreiecke,
        LineareFunktionen,
    }

    [HideInInspector]
    public static string PDFFolderPath()
    {
        return Application.dataPath + "/PDF";
    }


    /// <summary>
    /// 0 and 1 follow the order of PDFType. Any other value opens nothing.
    /// </summary>
    public void showPDF(int pdfTypeInt)
    {
        if(pdfTypeInt == 0)
        {
            Application.OpenURL(PDFFolderPath() + "/DreieckPDF.pdf");
        }
        if(pdfTypeInt == 1)
        {
            Application.OpenURL(PDFFolderPath() + "/LineareFunktionen.pdf");
        }
    }
}
