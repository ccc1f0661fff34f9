using System;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace Jalsazo {
    /// <summary>
    /// Renders one image onto a single A4-sized page with no margins.
    /// </summary>
    public class ConvertService : IConvertService {
    /* REFERENCIA : http://itextsharp.sourceforge.net/tutorial/ */
        /*
		 * Convierte una imagen a pdf
		 */
        public void imgToPdf(String source, String destiny) {
            Document documentPdf = new Document(PageSize.A4, 0, 0, 0, 0);
            float width = documentPdf.PageSize.Width;
            float height = documentPdf.PageSize.Height;

            try
            {
                PdfWriter writer = PdfWriter.GetInstance(documentPdf, new FileStream(destiny, FileMode.Create));
                /* apertura del documento */
                documentPdf.Open();
                /* ruta de la imagen a convertir */
                iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(source);
                /* se ajusta al ancho de las paginas del pdf */
                jpg.ScaleToFit(width, height);
                /* agrega el contenido jpg al documento pdf */
                documentPdf.Add(jpg);
            }
            finally
            {
                /* cierre del documento */
                documentPdf.Close();
            }
        }
    }
}
