/*
 * Static helpers for logging errors and merging PDFs. Logging stamps the current time and the host
 * name onto the routine, message and context and passes them to a ColdCTe business object. Any
 * failure there is discarded. Merge creates a new PDF and copies every page of each source file
 * into it, in list order.
 */
using System;
using System.Collections.Generic;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System.Net;

public static class PDFHelper
{
    #region FUNÇÕES AUXILIARES
    /// <summary>
    /// Função que grava o log de erro do sistema para monitoramento
    /// </summary>
    /// <param name="pRotina">Rotina</param>
    /// <param name="pMensagem">Mensagem</param>
    /// <param name="pContexto">Caminho ou nome que identifica o local da falha</param>
    public static void GravarLogSistema(string pRotina, string pMensagem, string pContexto)
    {
        try
        {
            string vNomeEstacao = "";
            // If the host name lookup fails, the entry is still logged with an empty station name.
            try
            {
                vNomeEstacao = Dns.GetHostName();
            }
            catch
            { }

            DrateVio.Virtual.BLL.ColdCTe vBLLCold = new DrateVio.Virtual.BLL.ColdCTe();
            // Exceptions from the business layer are swallowed by the outer catch, so logging
            // never throws to the caller.
            vBLLCold.GravarLogSistema(DateTime.Now, vNomeEstacao, pRotina, pMensagem, pContexto);
        }
        catch
        { }
    }


    public static void Merge(List<string> caminhosArquivosOrigem, string caminhoNovoArquivoPDF)
    {
        // FileMode.Create overwrites any existing file at the target path.
        using (FileStream fsNovoPDF = new FileStream(caminhoNovoArquivoPDF, FileMode.Create))
        {
            Document doc = new Document();

            PdfCopy copy = new PdfCopy(doc, fsNovoPDF);

            doc.Open();

            foreach (string caminhoPdf in caminhosArquivosOrigem)
            {
                PdfReader reader = new PdfReader(caminhoPdf);

                // Page numbers in PdfReader start at 1, so a three-page source adds pages 1, 2 and
                // 3.
                for (int i = 1; i <= reader.NumberOfPages; i++) copy.AddPage(copy.GetImportedPage(reader, i));

                reader.Close();
            }

            // Closing the document finishes writing the PDF before the using block disposes the
            // stream.
            if (doc != null) doc.Close();
        }
    }
    #endregion
}
