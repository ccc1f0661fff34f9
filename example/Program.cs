/*
 * Builds a sample form cover PDF ("cover") or converts an image to PDF ("image"), depending on the
 * first argument. For "cover", it fills a DTO from the fixed arguments plus sample values, adds
 * each remaining argument as an attachment, and prints the path that PdfService.generarPDF
 * returns. Any other argument shape prints the usage line and returns 1.
 */
using System;
using System.IO;
using Jalsazo;

namespace Jalsazo.Example {
	/// <summary>
	/// Ejemplo de uso de la biblioteca: arma la caratula PDF de un formulario (cover) o convierte
	/// una imagen a PDF (image).
	/// </summary>
	class Program {
		static int Main(string[] args) {
			if (args.Length >= 8 && args[0] == "cover") {
				DTO form = new DTO();
				form.setPathTmp(args[1]);
				form.setPathDestination(args[2]);
				form.setDestinacion(args[3]);
				form.setCodMotivoRectificacion(int.Parse(args[4]));
				form.setCodigoFamiliaAdj(int.Parse(args[5]));
				// The family description setter takes the same numeric code as
				// setCodigoFamiliaAdj, so args[5] is parsed twice.
				form.setDescFamiliaAdj(int.Parse(args[5]));
				form.setCodigoSecuencia(args[6]);
				form.setNroTicketLegajo(args[7]);
				/* valores de muestra */
				form.setCuitDeclarante("20-12345678-3");
				form.setCuitImportadorExportador("30-71234567-1");
				form.setCodigoTipoDocumentacion("001");
				form.setDescTipoDocumentacion("DOCUMENTACION DE LA DESTINACION");
				form.setDescSecuencia("ENVIO DE MUESTRA");
				form.setCantAdjLegajo("2");
				form.setVersionExe("1.0.0");
				// Arguments from index 8 on are attachment paths, and the shown name is the bare
				// file name.
				for (int i = 8; i < args.Length; i++) {
					form.AddAttach(args[i], Path.GetFileName(args[i]));
				}
				Console.WriteLine(new PdfService().generarPDF(form));
				return 0;
			}
			if (args.Length == 3 && args[0] == "image") {
				new ConvertService().imgToPdf(args[1], args[2]);
				return 0;
			}
			Console.Error.WriteLine("uso: cover TMPDIR DESTDIR DESTINACION MOTIVO FAMILIA SECUENCIA TICKET FILE... | image SOURCE DESTINY");
			return 1;
		}
	}
}
