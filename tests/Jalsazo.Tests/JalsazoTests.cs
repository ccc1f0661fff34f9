/*
 * Tests PdfService, ConvertService and the DTO code mappings. Each PdfService or ConvertService
 * test gets a fresh temporary folder from TmpDirTest and writes its inputs there. It then reads
 * the generated PDF back with iTextSharp to check the file name, the form field values, the field
 * flags, the embedded attachments, the page count and the page text. The DTO tests check how the
 * numeric codes map to strings and which codes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace Jalsazo.Tests {
	/// <summary>
	/// Cada prueba trabaja en una carpeta temporal propia; las corridas setean MONO_IOMAP=all
	/// porque la biblioteca une rutas con barras invertidas.
	/// </summary>
	public abstract class TmpDirTest : IDisposable {
		/// <summary>
		/// A random name under the system temp path, so tests do not share files; Dispose deletes
		/// the folder and everything left in it.
		/// </summary>
		protected readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		protected TmpDirTest() { Directory.CreateDirectory(dir); }
		public void Dispose() { Directory.Delete(dir, true); }

		/// <summary>
		/// Lowercase hex MD5 with no dashes, the form compared against the hash in the output file
		/// name and in each embedded file's description.
		/// </summary>
		protected static string md5(byte[] data) {
			return BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();
		}
	}

	public class PdfServiceTests : TmpDirTest {
		const string CAMPO = "FORMULARIO[0].SUBFORMULARIO[0].";

		/// <summary>
		/// Fills every DTO field with fixed sample values; only the sequence and the ticket vary
		/// between tests.
		/// </summary>
		DTO form(string secuencia, string ticket) {
			DTO form = new DTO();
			form.setPathTmp(dir);
			form.setPathDestination(dir);
			form.setDestinacion("ab12");
			form.setCodMotivoRectificacion(1);
			form.setCodigoFamiliaAdj(1);
			form.setDescFamiliaAdj(1);
			form.setCodigoSecuencia(secuencia);
			form.setDescSecuencia("PRINCIPIO");
			form.setNroTicketLegajo(ticket);
			form.setCuitDeclarante("20-12345678-3");
			form.setCuitImportadorExportador("30-71234567-1");
			form.setCodigoTipoDocumentacion("001");
			form.setDescTipoDocumentacion("DOCUMENTACION");
			form.setCantAdjLegajo("5");
			form.setVersionExe("1.0.0");
			return form;
		}

		[Fact]
		public void generarPDF_escribePortadaConCamposYAdjuntos() {
			DTO dto = form("2", "");
			Dictionary<string, string> adjuntos = new Dictionary<string, string>();
			foreach (string nombre in new[] { "factura.jpg", "nota.txt" }) {
				File.WriteAllText(Path.Combine(dir, nombre), "contenido de " + nombre);
				dto.AddAttach(Path.Combine(dir, nombre), nombre);
				adjuntos[md5(File.ReadAllBytes(Path.Combine(dir, nombre)))] = nombre;
			}

			string path = new PdfService().generarPDF(dto);

			byte[] pdf = File.ReadAllBytes(path);
			// The expected name joins the folder with a backslash and then uses the upper-cased
			// destinacion ("ab12" becomes "AB12"), the family code "F01" and the MD5 of the final
			// PDF bytes.
			Assert.Equal(dir + @"\F3101.AB12.F01." + md5(pdf) + ".pdf", path);
			// The intermediate "formulario.tmp" must be gone once generation ends.
			Assert.False(File.Exists(Path.Combine(dir, "formulario.tmp")));
			PdfReader reader = new PdfReader(pdf);
			AcroFields campos = reader.AcroFields;
			Assert.Equal("01 - OM - Declaracion y Sobre Contenedor", campos.GetField(CAMPO + "FAMILIA[0]"));
			// Dashes are stripped from each CUIT: "20-12345678-3" becomes "20123456783".
			Assert.Equal("20123456783", campos.GetField(CAMPO + "CUIT_DESPACHANTE[0]"));
			Assert.Equal("30712345671", campos.GetField(CAMPO + "CUIT_IMPORTADOR_EXPORTADOR[0]"));
			Assert.Equal("MOTIVO DE RECTIFICACION A", campos.GetField(CAMPO + "MOTIVO[0]"));
			Assert.Equal("AB12", campos.GetField(CAMPO + "DESTINACION[0]"));
			// ADJUNTOS holds the number of attachments actually added (2), not the CantAdjLegajo
			// value "5".
			Assert.Equal("2", campos.GetField(CAMPO + "ADJUNTOS[0]"));
			Assert.Equal("1.0.0", campos.GetField(CAMPO + "VERSION_EXE[0]"));
			// Bit 1 of the field flags (Ff) is the PDF read-only flag, so VERSION_EXE must not be
			// editable.
			Assert.Equal(1, campos.GetFieldItem(CAMPO + "VERSION_EXE[0]").GetMerged(0).GetAsNumber(PdfName.Ff).IntValue & 1);

			// The EmbeddedFiles name array alternates name, file spec, so stepping from index 1 by
			// 2 visits only the specs.
			PdfArray embebidos = reader.Catalog.GetAsDict(PdfName.Names).GetAsDict(PdfName.Embeddedfiles).GetAsArray(PdfName.Names);
			Dictionary<string, string> leidos = new Dictionary<string, string>();
			for (int i = 1; i < embebidos.Size; i += 2) {
				PdfDictionary spec = embebidos.GetAsDict(i);
				byte[] datos = PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(spec.GetAsDict(PdfName.EF).Get(PdfName.F)));
				// Each spec's description must equal the MD5 of its stored bytes, and the
				// hash-to-name map must match what was attached.
				Assert.Equal(md5(datos), spec.GetAsString(PdfName.Desc).ToString());
				leidos[md5(datos)] = spec.GetAsString(PdfName.F).ToString();
			}
			Assert.Equal(adjuntos, leidos);
		}

		[Fact]
		public void generarPDF_adjuntoFaltanteNoTrabaElTemporalYAdjuntoAbiertoSeLee() {
			string adjunto = Path.Combine(dir, "nota.txt");
			DTO dto = form("2", "");
			dto.AddAttach(adjunto, "nota.txt");
			// The first run fails because the attachment does not exist yet. The second run, in
			// the same folder, must succeed while another handle holds the file open for reading.
			Assert.Throws<FileNotFoundException>(() => new PdfService().generarPDF(dto));

			File.WriteAllText(adjunto, "contenido");
			using (new FileStream(adjunto, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				Assert.True(File.Exists(new PdfService().generarPDF(dto)));
			}
		}

		[Fact]
		public void generarPDF_listaLargaSigueEnPaginaNueva() {
			DTO dto = form("1", "");
			// Forty attachments do not fit on the first page, so the list must continue on a
			// second page ending with "40 - 40.txt". Page content is decoded as Windows-1252 to
			// search its raw text.
			for (int i = 1; i <= 40; i++) {
				File.WriteAllText(Path.Combine(dir, i + ".txt"), "adjunto " + i);
				dto.AddAttach(Path.Combine(dir, i + ".txt"), i + ".txt");
			}
			PdfReader reader = new PdfReader(File.ReadAllBytes(new PdfService().generarPDF(dto)));
			Assert.Equal(2, reader.NumberOfPages);
			Assert.Contains("(40 - 40.txt)", Encoding.GetEncoding(1252).GetString(reader.GetPageContent(2)));
		}

		[Fact]
		public void generarPDF_avisoSoloConSecuenciaUnoYTicketSoloSiHay() {
			// Each case is (sequence, ticket, expected). Sequence "1" with ticket "T-77" must show
			// the notice, the ticket label and the ticket field. Sequence "2" with an empty ticket
			// shows none of them, and the field reads null.
			foreach (var caso in new[] { Tuple.Create("1", "T-77", true), Tuple.Create("2", "", false) }) {
				PdfReader reader = new PdfReader(File.ReadAllBytes(new PdfService().generarPDF(form(caso.Item1, caso.Item2))));
				string contenido = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1));
				Assert.Equal(caso.Item3, contenido.Contains("Recuerde que si"));
				Assert.Equal(caso.Item3, contenido.Contains("NRO. DE TICKET"));
				Assert.Equal(caso.Item3 ? "T-77" : null, reader.AcroFields.GetField(CAMPO + "TICKET_NUM_LEGAJO[0]"));
			}
		}
	}

	public class ConvertServiceTests : TmpDirTest {
		[Fact]
		public void imgToPdf_unaPaginaA4() {
			string imagen = Path.Combine(dir, "foto.jpg");
			// A blank 40x30 JPEG must still yield one A4 page of 595 by 842 points.
			new Bitmap(40, 30).Save(imagen, System.Drawing.Imaging.ImageFormat.Jpeg);
			string destino = Path.Combine(dir, "foto.pdf");

			new ConvertService().imgToPdf(imagen, destino);

			PdfReader reader = new PdfReader(File.ReadAllBytes(destino));
			Assert.Equal(1, reader.NumberOfPages);
			Assert.Equal(595, reader.GetPageSize(1).Width);
			Assert.Equal(842, reader.GetPageSize(1).Height);
		}

		[Fact]
		public void imgToPdf_destinoInvalidoLanzaError() {
			// The destination folder "no" does not exist, and the call must surface
			// DirectoryNotFoundException.
			Assert.Throws<DirectoryNotFoundException>(() => new ConvertService().imgToPdf(Path.Combine(dir, "foto.jpg"), Path.Combine(dir, "no", "foto.pdf")));
		}
	}

	public class DTOTests {
		[Fact]
		public void setCodMotivoRectificacion_mapeaCeroYUnoEIgnoraOtros() {
			DTO dto = new DTO();
			dto.setCodMotivoRectificacion(0);
			// Code 0 maps to "0" and "ORIGINAL". Code 1 maps to "1" and "MOTIVO DE RECTIFICACION
			// A". The later code 2 must leave those values unchanged.
			Assert.Equal(new[] { "0", "ORIGINAL" }, new[] { dto.getCodMotivoRectificacion(), dto.getMotivoRectificacion() });
			dto.setCodMotivoRectificacion(1);
			dto.setCodMotivoRectificacion(2);
			Assert.Equal(new[] { "1", "MOTIVO DE RECTIFICACION A" }, new[] { dto.getCodMotivoRectificacion(), dto.getMotivoRectificacion() });
		}

		[Fact]
		public void setFamiliaAdj_mapeaUnoACincoEIgnoraOtros() {
			string[] descripciones = { "OM - Declaracion y Sobre Contenedor", "FACTURA COMERCIAL / FORMULARIO DE VALOR",
				"CONOCIMIENTO DE EMBARQUE", "CERTIFICADOS DE ORIGEN", "3ros. ORGANISMOS y demas documentos + OTROS" };
			DTO dto = new DTO();
			// Codes 1 to 5 give "0" plus the digit and the matching description. Code 6 and
			// description code 0 are then ignored, keeping "05" and the fifth description.
			for (int codigo = 1; codigo <= 5; codigo++) {
				dto.setCodigoFamiliaAdj(codigo);
				dto.setDescFamiliaAdj(codigo);
				Assert.Equal("0" + codigo, dto.getCodigoFamiliaAdj());
				Assert.Equal(descripciones[codigo - 1], dto.getDescFamiliaAdj());
			}
			dto.setCodigoFamiliaAdj(6);
			dto.setDescFamiliaAdj(0);
			Assert.Equal(new[] { "05", descripciones[4] }, new[] { dto.getCodigoFamiliaAdj(), dto.getDescFamiliaAdj() });
		}
	}
}
