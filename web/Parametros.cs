
/// <summary>
/// Process-wide static settings shared by all callers: group and company default to 1, while the
/// access key and batch number stay null and 0 until assigned.
/// </summary>
public static class Parametros
{
    private static int grupo = 1;
    private static int empresa = 1;
    public static int Grupo { get { return grupo; } set { grupo = value; } }
    public static int Empresa { get { return empresa; } set { empresa = value; } }

    private static string chaveAcesso;
    private static long numeroLote;
    public static string ChaveAcesso { get { return chaveAcesso; } set { chaveAcesso = value; } }
    public static long NumeroLote { get { return numeroLote; } set { numeroLote = value; } }


}
