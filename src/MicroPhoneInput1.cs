/// <summary>
/// The microphone reader placed on the main camera, where the panels and the runner look it up;
/// it reads the one shared microphone.
/// </summary>
public class MicroPhoneInput1 : MicroPhoneInput
{
}
