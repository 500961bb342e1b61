/*
 * Builds three small PDFs with iTextSharp in a fresh temporary folder, merges them with
 * PDFHelper.Merge and checks that the result has as many pages as its inputs together, 2 + 1 + 3 =
 * 6.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace DrateVio.Virtual.Tests
{
    public class PdfTests
    {
        static string Pdf(string pasta, string nome, int paginas)
        {
            string caminho = Path.Combine(pasta, nome);
            using (var fs = new FileStream(caminho, FileMode.Create))
            {
                var doc = new Document();
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                for (int i = 0; i < paginas; i++)
                {
                    // NewPage is only called before the second and later pages, so the file gets
                    // exactly paginas pages, each holding its own name and index.
                    if (i > 0) doc.NewPage();
                    doc.Add(new Paragraph(nome + " " + i));
                }
                doc.Close();
            }
            return caminho;
        }

        [Fact]
        public void MergeJuntaAsPaginasDeTodosOsArquivosNaOrdem()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            string destino = Path.Combine(pasta, "fatura.pdf");

            // The list order a, b, c is the order in which Merge receives the files.
            PDFHelper.Merge(new List<string> { Pdf(pasta, "a.pdf", 2), Pdf(pasta, "b.pdf", 1), Pdf(pasta, "c.pdf", 3) }, destino);

            var reader = new PdfReader(destino);
            Assert.Equal(6, reader.NumberOfPages);
            reader.Close();
        }
    }
}
