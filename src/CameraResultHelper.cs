/// <summary>
/// The point the customer's vision camera follows while the result is shown.
/// </summary>
public class CameraResultHelper : Singleton<CameraResultHelper>
{
}
