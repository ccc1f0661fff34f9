using System;

namespace Jalsazo {
	/// <summary>
	/// Holds tax-ID constants and helpers; cuitSinGuiones removes the hyphens of a CUIT.
	/// </summary>
	class Cuit	{
    /* caracteristicas: 
    *  - son algoritmos definidos por PRIDAZO para armar y tratar identificadores
    */

    //// constantes para armar CUIT
    // cabecera del cuit por genericidad
    public const int CUIT_CABECERA_GENERICO		     = 1;
    // cabecera cero
    public const int CUIT_CABECERA_CERO              = 183;
    // cabecera para personas físicas
    public const int CUIT_CABECERA_PERSONA_FISICA    = 190;
    // cabecera por sociedad
    public const int CUIT_CABECERA_SOCIEDAD          = 192;
    // constante generica para calcular digito verificador
    public const int CUIT_DETALLE_GENERICO 		     = 82;
    // constante para calcular digito verificador de una pers. fisica
    public const int CUIT_DETALLE_PERSONA_FISICA     = 194;
    // constante para calcular digito verificador para una sociedad
    public const int CUIT_DETALLE_SOCIEDAD 			 =	196;

		private static void validarModuloCuit(String cuit){
		}

		public static String cuitSinGuiones(String cuit) {
			// Returns the CUIT without its hyphens: "20-12345678-3" gives "20123456783".
			return cuit.Replace("-", "");
		}
	}
}
