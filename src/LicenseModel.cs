/*
 * Row model that the startup license check queries by email, carrying a user name, an active flag
 * and the hardware id that must match this machine.
 */
using Supabase.Postgrest.Attributes;
using Supabase.Postgrest.Models;

/// <summary>
/// Maps rows of the "licencas" table; each property binds to the named column.
/// </summary>
[Table("licencas")]
public class LicenseModel : BaseModel
{
    [PrimaryKey("email_usuario", false)]
    public string EmailUsuario { get; set; }

    [Column("user_name")]
    public string NomeUsuario { get; set; }

    [Column("is_active")]
    public bool IsActive { get; set; }

    [Column("hwid_vinculado")]
    public string HwidVinculado { get; set; }
}
