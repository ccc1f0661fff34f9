/*
 * Holds the form data that PdfService.generarPDF reads to print text rows, fill read-only form
 * fields and build the output file name. Most values are plain strings kept as given, but the
 * rectification reason and the document family are set from integer codes that setters translate
 * into fixed strings. The attachment list is created once and handed out by reference, so
 * AddAttach and getArchivosAdjuntos see the same list.
 */
using System.Collections.Generic;

namespace Jalsazo {
	public class DTO : IDTO {
		private string nroFormulario;
		private string versionFormulario;
		private string cuitImportadorExportador;
		private string cuitDeclarante;
		private string destinacion;
		private string codigoFamiliaAdj;
		private string descFamiliaAdj;
		private string codigoSecuencia;
		private string descSecuencia;
		private string codigoTipoDocumentacion;
		private string descTipoDocumentacion;
		private string nroTicketLegajo;
		private string cantAdjLegajo;
		private List<FileDetails> archivosAdjuntos;
		private string pathDestination;
		private string pathTmp;
		private string versionExe;

		private string motivoRectificacion; 
		private string codMotivoRectificacion; 

		/// <summary>
		/// Only the form number, the form version and the attachment list get values here; every
		/// other string starts null. Destinacion and both CUITs must be set before generarPDF,
		/// which calls ToUpper or Replace on them. The defaults show up in the header as "F.3101"
		/// and "V.100".
		/// </summary>
		public DTO (){
			nroFormulario = "3101";
			versionFormulario = "100";
			archivosAdjuntos = new List<FileDetails>();
		}

		/// <summary>
		/// Only codes 1 and 0 are handled: 1 gives "1" and "MOTIVO DE RECTIFICACION A", and 0 gives
		/// "0" and "ORIGINAL". Any other code leaves both fields as they were.
		/// </summary>
		public void setCodMotivoRectificacion(int codigo){

			switch(codigo){
				case 1:
					codMotivoRectificacion = "1"; 		
					motivoRectificacion = "MOTIVO DE RECTIFICACION A"; 		
				break;	
				case 0:
					codMotivoRectificacion = "0"; 		
					motivoRectificacion = "ORIGINAL"; 		
				break;	
			}
		}

		public string getMotivoRectificacion(){
			return motivoRectificacion;
		}

		public string getCodMotivoRectificacion(){
			return codMotivoRectificacion;
		}

		public string getPathTmp() {
			return pathTmp;
		}

		/// <summary>
		/// generarPDF appends a backslash and "formulario.tmp" to this value, so it is expected to
		/// be a directory with no trailing separator.
		/// </summary>
		public void setPathTmp(string pathTmp) {
			this.pathTmp = pathTmp;
		}

		public string getPathDestination() {
			return pathDestination;
		}

		public void setPathDestination(string pathDestination) {
			this.pathDestination = pathDestination;
		}

		public string getNroFormulario() {
			return nroFormulario;
		}

		public void setNroFormulario(string nroFormulario) {
			this.nroFormulario = nroFormulario;
		}

		public string getVersionFormulario() {
			return versionFormulario;
		}

		public void setVersionFormulario(string versionFormulario) {
			this.versionFormulario = versionFormulario;
		}

		public string getCuitImportadorExportador() {
			return cuitImportadorExportador;
		}

		public void setCuitImportadorExportador(string cuit) {
			this.cuitImportadorExportador = cuit;
		}

		public string getCuitDeclarante() {
			return cuitDeclarante;
		}

		public void setCuitDeclarante(string cuitDeclarante) {
			this.cuitDeclarante = cuitDeclarante;
		}

		public string getDestinacion() {
			return destinacion;
		}

		public void setDestinacion(string destinacion) {
			this.destinacion = destinacion;
		}

		public List<FileDetails> getArchivosAdjuntos() {
			return archivosAdjuntos;
		}

		public string getCodigoFamiliaAdj() {
			return codigoFamiliaAdj;
	}

		/// <summary>
		/// Maps 1 to 5 onto zero-padded codes "01" to "05" and ignores any other value. The padded
		/// code goes into the file name, so 3 gives
		/// "F3101.&lt;DESTINACION&gt;.F03.&lt;md5&gt;.pdf".
		/// </summary>
		public void setCodigoFamiliaAdj(int codigoFamiliaAdj) {
			switch(codigoFamiliaAdj){
				case 1: this.codigoFamiliaAdj = "01"; break;
				case 2: this.codigoFamiliaAdj = "02"; break;
				case 3: this.codigoFamiliaAdj = "03"; break;
				case 4: this.codigoFamiliaAdj = "04"; break;
				case 5: this.codigoFamiliaAdj = "05"; break;
			}
		}

		public string getDescFamiliaAdj() {
			return descFamiliaAdj;
		}

		/// <summary>
		/// Uses the same 1 to 5 numbering as setCodigoFamiliaAdj. generarPDF joins the two as "03 -
		/// CONOCIMIENTO DE EMBARQUE", so both setters need the same number.
		/// </summary>
		public void setDescFamiliaAdj(int familiaAdjDesc) {
			switch(familiaAdjDesc){
				case 1: this.descFamiliaAdj = "OM - Declaracion y Sobre Contenedor"; break;
				case 2: this.descFamiliaAdj = "FACTURA COMERCIAL / FORMULARIO DE VALOR"; break;
				case 3: this.descFamiliaAdj = "CONOCIMIENTO DE EMBARQUE"; break;
				case 4: this.descFamiliaAdj = "CERTIFICADOS DE ORIGEN"; break;
				case 5: this.descFamiliaAdj = "3ros. ORGANISMOS y demas documentos + OTROS"; break;
			}

		}

		public string getCodigoSecuencia() {
			return codigoSecuencia;
		}

		/// <summary>
		/// generarPDF adds the sequence warning box only when this code equals "1".
		/// </summary>
		public void setCodigoSecuencia(string codigoSecuencia) {
			this.codigoSecuencia = codigoSecuencia;
		}

		public string getDescSecuencia() {
			return descSecuencia;
	}

		public void setDescSecuencia(string secuenciaDesc) {
			this.descSecuencia = secuenciaDesc;
		}

		public string getCodigoTipoDocumentacion() {
			return codigoTipoDocumentacion;
		}

		public void setCodigoTipoDocumentacion(string codigoTipoDocumentacion) {
			this.codigoTipoDocumentacion = codigoTipoDocumentacion;
		}

		public string getDescTipoDocumentacion() {
			return descTipoDocumentacion;
		}

		public void setDescTipoDocumentacion(string descTipoDocumentacion) {
			this.descTipoDocumentacion = descTipoDocumentacion;
		}

		public string getNroTicketLegajo() {
			return nroTicketLegajo;
		}

		/// <summary>
		/// The ticket row and the ticket field are written only when this value is not the empty
		/// string.
		/// </summary>
		public void setNroTicketLegajo(string nroTicketLegajo) {
			this.nroTicketLegajo = nroTicketLegajo;
		}

		public string getCantAdjLegajo() {
			return cantAdjLegajo;
		}

		/// <summary>
		/// Written unchanged to the total-attachments field; the attachment count is computed
		/// separately from the list.
		/// </summary>
		public void setCantAdjLegajo(string cantAdjLegajo) {
			this.cantAdjLegajo = cantAdjLegajo;
		}

		/// <summary>
		/// Appends without checking for duplicates and always returns 1. The name is displayed and
		/// used for embedding, while the path is read for the hash and the bytes.
		/// </summary>
		public int AddAttach(string FilePath, string FileName){
			FileDetails fileDetail	= new FileDetails ();
			fileDetail.FileName		= FileName;
			fileDetail.FilePath		= FilePath;	

			archivosAdjuntos.Add(fileDetail);
			return 1;
		}
    	
		public void setVersionExe(string versionExe) {
			this.versionExe = versionExe;
    }
    
		public string getVersionExe() {
			return versionExe;
		}
	}
}
