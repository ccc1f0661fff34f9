/*
 * Declares the getters and setters DTO implements for form codes, CUITs, paths and attachments.
 */
using System.Collections.Generic;

namespace Jalsazo {
	interface IDTO {
		/// <summary>
		/// Implementations take integer codes here, which the getters return as mapped strings.
		/// </summary>
		void setCodMotivoRectificacion(int codigo);
		string getMotivoRectificacion();
		string getCodMotivoRectificacion();
		string getPathTmp();
		void setPathTmp(string pathTmp);
		string getPathDestination();
		void setPathDestination(string pathDestination);
		string getNroFormulario();
		void setNroFormulario(string nroFormulario);
		string getVersionFormulario();
		void setVersionFormulario(string versionFormulario);
		string getCuitImportadorExportador();
		void setCuitImportadorExportador(string cuit);
		string getCuitDeclarante();
		void setCuitDeclarante(string cuitDeclarante);
		string getDestinacion();
		void setDestinacion(string destinacion);
		List<FileDetails> getArchivosAdjuntos();
		/// <summary>
		/// Adds an attachment by path and display name, and returns an int.
		/// </summary>
		int AddAttach (string FilePath, string FileName);
		string getCodigoFamiliaAdj();
		/// <summary>
		/// Takes an integer code that the getter returns as a string.
		/// </summary>
		void setCodigoFamiliaAdj(int codigoFamiliaAdj);
		string getDescFamiliaAdj();
		void setDescFamiliaAdj(int familiaAdjDesc);
		string getCodigoSecuencia();
		void setCodigoSecuencia(string codigoSecuencia);
		string getDescSecuencia();
		void setDescSecuencia(string secuenciaDesc);
		string getCodigoTipoDocumentacion();
		void setCodigoTipoDocumentacion(string codigoTipoDocumentacion);
		string getDescTipoDocumentacion();
		void setDescTipoDocumentacion(string descTipoDocumentacion);		
		string getNroTicketLegajo();
		void setNroTicketLegajo(string nroTicketLegajo);
		string getCantAdjLegajo();
		void setCantAdjLegajo(string cantAdjLegajo);
    
		void setVersionExe(string versionExe);
		string getVersionExe();
	}
}
