using System;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Collections.Generic;

namespace Jalsazo {
    /// <summary>
    /// Builds the cover PDF. State lives in static fields, so concurrent calls would overwrite each
    /// other's document.
    /// </summary>
    public class PdfService : IPdfService{


		/* contenido directo del PDF */
		static PdfContentByte cb;
		/* variable que contendra todos los datos a exponer en el PDF */
		static DTO form ;
		/* escritor de texto en el PDF */
		static PdfWriter writer;

		//campos definidos en el pdf
		static String PDF_FORMULARIO_VERSION		 		 = "FORMULARIO[0].SUBFORMULARIO[0].FORMULARIO_VERSION[0]";
		/// <summary>
		/// These names must match the field hierarchy expected by whoever reads the PDF back;
		/// renaming breaks that reader.
		/// </summary>
		static String PDF_FORMULARIO				 		 = "FORMULARIO[0].SUBFORMULARIO[0].FORMULARIO[0]";
		static String PDF_DESTINACION				 		 = "FORMULARIO[0].SUBFORMULARIO[0].DESTINACION[0]";
		static String PDF_CUIT_IMPORTADOR_EXPORTADOR 		 = "FORMULARIO[0].SUBFORMULARIO[0].CUIT_IMPORTADOR_EXPORTADOR[0]";
		static String PDF_CUIT_DECLARANTE 			 		 = "FORMULARIO[0].SUBFORMULARIO[0].CUIT_DESPACHANTE[0]";
		static String PDF_CODIGO_SECUENCIA 			 		 = "FORMULARIO[0].SUBFORMULARIO[0].COD_SECUENCIA[0]";
		static String PDF_SECUENCIA_DESC 			 		 = "FORMULARIO[0].SUBFORMULARIO[0].SECUENCIA[0]";
		static String PDF_CODIGO_FAMILIA			 		 = "FORMULARIO[0].SUBFORMULARIO[0].COD_FAMILIA[0]";
		static String PDF_LISTA_FAMILIA_ADJ_DESC	 		 = "FORMULARIO[0].SUBFORMULARIO[0].FAMILIA[0]";
		static String PDF_CANTIDAD_ADJUNTOS 		 		 = "FORMULARIO[0].SUBFORMULARIO[0].ADJUNTOS[0]";
		static String PDF_CANT_ADJUNTOS_LEGAJO 		 		 = "FORMULARIO[0].SUBFORMULARIO[0].TOT_ADJUNTOS_LEGAJO[0]";
		static String PDF_TICKET_NUM_LEGAJO			 		 = "FORMULARIO[0].SUBFORMULARIO[0].TICKET_NUM_LEGAJO[0]";
		static String PDF_CODIGO_TIPO_DOCUMENTACION	 		 = "FORMULARIO[0].SUBFORMULARIO[0].COD_TIPO_DOCUMENTACION[0]";
		static String PDF_TIPO_DOCUMENTACION		 		 = "FORMULARIO[0].SUBFORMULARIO[0].TIPO_DOCUMENTACION[0]";
		static String PDF_VERSION_EXE			 	 		 = "FORMULARIO[0].SUBFORMULARIO[0].VERSION_EXE[0]";
		static String PDF_MOTIVO					 		 = "FORMULARIO[0].SUBFORMULARIO[0].MOTIVO[0]";
		static String PDF_CODIGO_MOTIVO				 		 = "FORMULARIO[0].SUBFORMULARIO[0].COD_MOTIVO[0]";

		//ruta de la imagen
		static String IMAGE_FILE= @"\logoPRIDAZO.JPG";
		static String WARNING_FILE= @"signo_advertencia.jpg";
		//tamanio de fuente
		static int fontSize01 	= 9;
		static int fontSize0 	= 10;
		static int fontSize1 	= 11;
		static int fontSize2 	= 15;
		static int fontSize3 	= 20;
    static int TEXT_SANGRIA = 34;
		/// <summary>
		/// Rows are laid out downward from y=690 in steps of 15 points, so row 10 sits at y=540.
		/// </summary>
		static int TEXT_INI = 690;
		static int TEXT_HIGH = 15;
		static int TEXT_FIEL_SANGRIA = 290;

		static string SEPARATOR_LINE = "______________________________________________________________________________________________";


		public String generarPDF(DTO formDTO) {
			form = formDTO;
			/* creacion del archivo pdf */
			Stream stream =  new FileStream(form.getPathTmp() + @"\formulario.tmp", FileMode.Create);
			iTextSharp.text.Document document = new iTextSharp.text.Document();
			try {
				// inicializo la instancia del pdf con el documento
				writer = PdfWriter.GetInstance(document, stream);
				// apertura del documento pdf
				document.Open();
				/* Creamos la fuente normal y negrita  a usar en el pdf*/
				BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
				BaseFont boldBfs = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, false);			
				/* asignamos el evento de escritura al escritor del pdf*/
				cb = writer.DirectContent;
				// Each label and value pair shares a row; the pre-increment moves to the next row
				// before the label is printed.
				int rowText = 0;
				/* llamada para escribir la seccion header del pdf */
				printHeader(document, bf);
				/* llamado para escritura del motivo */
				printText("MOTIVO: ",TEXT_SANGRIA, rowText, boldBfs);
				printText(form.getMotivoRectificacion(),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura del cuit del declarante */
				printText("CUIT DEL DECLARANTE: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(Cuit.cuitSinGuiones(form.getCuitDeclarante()),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura del cuit importador o exportador */
				printText("CUIT IMPORTADOR / EXPORTADOR: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(Cuit.cuitSinGuiones(form.getCuitImportadorExportador()),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura de la destinacion */
				printText("DESTINACION: ",TEXT_SANGRIA, ++rowText, boldBfs);
				// Destination must be non-null; ToUpper throws otherwise.
				printText(form.getDestinacion().ToUpper(),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura del tipo de documentacion */
				printText("TIPO DOCUMENTACION: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(form.getCodigoTipoDocumentacion() + " - " + form.getDescTipoDocumentacion(),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura del nro de ticket cuando hay documentacion complementaria */
				if (form.getNroTicketLegajo() != "") {
					printText("NRO. DE TICKET DE ENTREGA ADICIONAL: ",TEXT_SANGRIA, ++rowText, boldBfs);
					printText(form.getNroTicketLegajo(),TEXT_FIEL_SANGRIA, rowText, bf);
				}
				/* llamado para escritura de la familia de documentos */
				printText("FAMILIA DE DOCUMENTOS: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(form.getDescFamiliaAdj(), TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura de la cantidad de archivos adjuntos */
				printText("CANTIDAD DE ADJUNTOS: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(Convert.ToString(form.getArchivosAdjuntos().Count),TEXT_FIEL_SANGRIA, rowText, bf);
				/* llamado para escritura del tipo de secuencia */
				printText("SECUENCIA DE ENVIO: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText(form.getDescSecuencia(),TEXT_FIEL_SANGRIA, rowText, bf);
				// separador por linea
				printText(SEPARATOR_LINE, TEXT_SANGRIA, ++rowText, bf);
				/* llamado para escritura del listado de archivos adjuntos */
				printText("LISTA DE ADJUNTOS: ",TEXT_SANGRIA, ++rowText, boldBfs);
				printText("Checksum MD5 para Comprobacion de Integridad",TEXT_FIEL_SANGRIA, rowText, boldBfs);			
				int index = 0;		
				foreach(FileDetails fileDetail in form.getArchivosAdjuntos()){
					/* si la fila siguiente alcanza el footnote (y=40) el listado sigue en una pagina nueva */
					if (TEXT_INI - (rowText + 1) * TEXT_HIGH < 40 + TEXT_HIGH) {
						document.NewPage();
						rowText = 0;
					}
					printText((++index)+" - "+fileDetail.FileName,TEXT_SANGRIA, ++rowText, bf);
					// Each attachment is read from disk here and twice more when embedding, so the
					// files must not change while this method runs.
					printText(new MD5Generator().getMD5(fileDetail),TEXT_FIEL_SANGRIA, rowText, bf);								
				}
			
			
				/* llamado para escritura del footnote del pdf */
				printFootnote(bf);
			
				// Fields are written after the visible text; they carry the same data for machine
				// reading.
				printTextFieldVoid(PDF_MOTIVO,form.getMotivoRectificacion());
			
				printTextFieldVoid(PDF_CODIGO_MOTIVO,form.getCodMotivoRectificacion());

				/********************** se completan los campos del formulario ************************************/
				/* escritura del campo destinacion */
				printTextFieldVoid(PDF_DESTINACION,form.getDestinacion().ToUpper());
				/* escritura del campo cuit del importador / exportador */
				printTextFieldVoid(PDF_CUIT_IMPORTADOR_EXPORTADOR,Cuit.cuitSinGuiones(form.getCuitImportadorExportador()));
				/* escritura del campo cuit del declarante */
				printTextFieldVoid(PDF_CUIT_DECLARANTE,Cuit.cuitSinGuiones(form.getCuitDeclarante()));
				/* escritura del campo secuencia desc */
				printTextFieldVoid(PDF_SECUENCIA_DESC,form.getDescSecuencia());
				/* escritura del campo lista familia adjuntos desc */
				printTextFieldVoid(PDF_LISTA_FAMILIA_ADJ_DESC,form.getCodigoFamiliaAdj() + " - " + form.getDescFamiliaAdj());
				/* escritura del campo cantidad de adjuntos */
				printTextFieldVoid(PDF_CANTIDAD_ADJUNTOS, Convert.ToString(form.getArchivosAdjuntos().Count));
				/* escritura del campo cantidad de adjuntos legajo */
				printTextFieldVoid(PDF_CANT_ADJUNTOS_LEGAJO, form.getCantAdjLegajo());
				/* escritura del campo formulario */
				printTextFieldVoid(PDF_FORMULARIO, form.getNroFormulario());
				/* escritura del campo formulario version */
				printTextFieldVoid(PDF_FORMULARIO_VERSION, form.getVersionFormulario());
				/* escritura del campo codigo de familia */
				printTextFieldVoid(PDF_CODIGO_FAMILIA, form.getCodigoFamiliaAdj());
				/* escritura del campo codigo secuencia */
				printTextFieldVoid(PDF_CODIGO_SECUENCIA, form.getCodigoSecuencia());
				/* escritura del campo codigo del tipo documentacion */
				printTextFieldVoid(PDF_CODIGO_TIPO_DOCUMENTACION, form.getCodigoTipoDocumentacion());
				/* escritura del campo codigo del tipo documentacion desc*/
				printTextFieldVoid(PDF_TIPO_DOCUMENTACION, form.getDescTipoDocumentacion());
				/* escritura del campo codigo version del ejecutable setVersionExe*/
				printTextFieldVoid(PDF_VERSION_EXE, form.getVersionExe());

				/* escritura del campo nro de ticket cuando hay documentaciones complementarias */
				if (form.getNroTicketLegajo() != "") {
					printTextFieldVoid(PDF_TICKET_NUM_LEGAJO, form.getNroTicketLegajo());
				}
			
				// Attachments must be added before the document is closed.
				adjuntarArchivos(form, writer);

				/* se comprueba si el tipo de secuencia es distinto de Final ej: Unica o Principio */
				if(form.getCodigoSecuencia()=="1") {
					printWarning(document, bf);
				}
			
				/* cierre del documento pdf */
				document.Close();
			} finally {
				stream.Close();
			}
      
			string pdfName = getPDFName(form, form.getPathTmp() + @"\formulario.tmp");
			/* se genera el pdf en el directorio definido y se borra el temporal */
			File.Move(form.getPathTmp()+@"\formulario.tmp",form.getPathDestination()+@"\"+pdfName);

			/* retorna la ruta completa del pdf generado */
			return form.getPathDestination()+@"\"+pdfName;
		}

		private static void adjuntarArchivos(DTO form, PdfWriter writer){
			List<FileDetails> listaArchivos 	= form.getArchivosAdjuntos();
			MD5Generator md5Generator			= new MD5Generator(); 
			String hash = "";
			foreach(FileDetails fileDetail in listaArchivos){
				// The embedded name is the original file name, while the annotation description is
				// the file's MD5.
				PdfFileSpecification fs =  PdfFileSpecification.FileEmbedded(writer, fileDetail.FilePath, fileDetail.FileName, getBytesFromFile(fileDetail), -1);
				hash = md5Generator.getMD5(fileDetail.FilePath); 
				writer.AddFileAttachment(hash, fs);
			}
		}
		
		private static byte[] getBytesFromFile(FileDetails file) {
				Stream stream = new FileStream(file.FilePath, FileMode.Open, FileAccess.Read);
				long fileSize = stream.Length;
				byte[] contents = new byte[(int)fileSize];
				stream.Read(contents, 0, (int)fileSize);
				stream.Close();		        
                return contents;
		}
		
		private static string getPDFName(DTO form, string absolutePath) {
			// Example: form 3101, destination "ab12", family "01" gives
			// "F3101.AB12.F01.<md5>.pdf".
			return "F" + form.getNroFormulario() + "." + form.getDestinacion().ToUpper() + ".F" + form.getCodigoFamiliaAdj() + "." + new MD5Generator().getMD5(absolutePath) + ".pdf";
		}

		private static iTextSharp.text.Image getImage(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat format) {
			MemoryStream memoryStream = new MemoryStream();
			bitmap.Save(memoryStream, format);
			return iTextSharp.text.Image.GetInstance(memoryStream.ToArray());
		}

		private static void printHeader(iTextSharp.text.Document document, BaseFont bf) {
			// Placed through document.Add, so it sits at the flowing top margin above the absolute
			// header text.
			iTextSharp.text.Image logoImg 		= getImage(Jalsazo.Properties.Resources.logoPRIDAZO, System.Drawing.Imaging.ImageFormat.Jpeg); 
				logoImg.ScaleToFit(230, 130);
				document.Add(logoImg);
		  /* contenido Header */
		  cb.BeginText();
			cb.SetFontAndSize(bf, fontSize3);
			cb.MoveText(285, 770);
			cb.ShowText("Depositario Fiel - Digitalización");
			cb.EndText();
		  cb.BeginText();
			cb.SetFontAndSize(bf, fontSize3);
			cb.MoveText(285, 730);
			cb.ShowText("F."+ form.getNroFormulario());
			cb.EndText();
			cb.BeginText();
			cb.SetFontAndSize(bf, fontSize3);
			cb.MoveText(360, 730);
			cb.ShowText("V."+ form.getVersionFormulario());
			cb.EndText();
			cb.BeginText();
			cb.SetFontAndSize(bf, fontSize0);
			cb.MoveText(TEXT_SANGRIA, 710);
			cb.ShowText(SEPARATOR_LINE);
			cb.EndText();
		}

		/*
		*  printWarning : Imprime el aviso en caso de ser ingresada SECUENCIA: Inicio|Intermedia
		*/

		private static void printWarning(iTextSharp.text.Document document, BaseFont bf){
			/* creacion del cuadro del aviso */
			PdfPTable table = new iTextSharp.text.pdf.PdfPTable (1);  
			table.TotalWidth = 500f;
			table.LockedWidth = true;
			table.SpacingBefore=0f;
  		table.SpacingAfter=0f;
			// The image column takes 1/14 of the 500-point width and the text the rest.
			float[] widths = new float[] {1f, 13f};
			PdfPTable nested = new PdfPTable(widths);
			nested.TotalWidth = 500f;
			nested.LockedWidth = true;
			nested.DefaultCell.Border=Rectangle.NO_BORDER;
			string alertMessage = "Recuerde que si en la última transmisión de esta destinación no indica SECUENCIA DE ENVÍO: FINAL,  estas \n imágenes no podrán alcanzar el estado DIGI en el SIM y será inhabilitado para registrar declaraciones aduaneras.";
			// The line break is removed so justification is not cut at a fixed point.
			alertMessage = alertMessage.Replace("\n","");
			Paragraph alertBody = new iTextSharp.text.Paragraph (alertMessage,new iTextSharp.text.Font(bf, fontSize0));
				alertBody.Alignment = Element.ALIGN_JUSTIFIED;
			PdfPCell cell1 = new iTextSharp.text.pdf.PdfPCell (alertBody);
			cell1.Border = PdfPCell.NO_BORDER;
			iTextSharp.text.Image image = getImage(Jalsazo.Properties.Resources.signo_advertencia, System.Drawing.Imaging.ImageFormat.Jpeg); 
				image.ScaleToFit(15f, 15f);
			PdfPCell cell2 = new PdfPCell(image);
				cell2.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
				cell2.VerticalAlignment = PdfPCell.ALIGN_CENTER;
				cell2.Border = PdfPCell.NO_BORDER;     
				cell2.FixedHeight=33f;
			/* carga de contenido en el cuadro */
			nested.AddCell (image);
			nested.AddCell (alertBody);
			table.AddCell (nested);
			// The blank lines push the warning box below the absolutely placed text, since flowing
			// content does not see it.
			document.Add (new iTextSharp.text.Paragraph ("\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n"));
    	document.Add(table);	
	}
		/*
		 *  printFootnote: Imprime la leyenda inferior del formulario
		 */
		private static void printFootnote(BaseFont bf) {
			cb.BeginText();
			cb.SetFontAndSize(bf, fontSize0);
			// Fixed near the page bottom, independent of how many attachment rows were printed.
			cb.MoveText(TEXT_SANGRIA, 40);
			cb.ShowText(SEPARATOR_LINE);
			cb.EndText();
			cb.BeginText();
			cb.SetFontAndSize(bf, fontSize0);
			cb.MoveText(TEXT_SANGRIA, 20);
			cb.ShowText("Declaro que el contenido de los documentos adjuntos fue visto por mí y se trata de los documentos que deseo remitir.");
			cb.EndText();
		}
    
		/*
		* printText: Imprime en el formulario los datos contenidos en el dto
    */
    private static void printText(String text, int sangria, int rowText, BaseFont bf) {
			cb.BeginText();
			cb.SetFontAndSize(bf, fontSize0);
			// generarPDF moves a long attachment list to a new page before it reaches the footnote.
			cb.MoveText(sangria, TEXT_INI - (rowText*TEXT_HIGH));
			cb.ShowText(text);
			cb.EndText();
    }

		/*
		* printTextFieldVoid: Agrega al formulario un campo de texto de solo lectura con el dato del dto
    */
    private static void printTextFieldVoid(String textId, String text) {
			// A zero-size rectangle keeps the field invisible while the value stays readable from
			// the form.
			TextField nameField = new TextField(writer, new Rectangle(0, 0), textId);
			nameField.Options = TextField.READ_ONLY;
			nameField.Text = text;
			writer.AddAnnotation(nameField.GetTextField()); 
    }
	}
}
