/*
 * Contract for building the form PDF from a concrete DTO and returning the path of the PDF.
 */
namespace Jalsazo {
	interface IPdfService	{	
		string generarPDF(DTO formDTO);
	}
}
