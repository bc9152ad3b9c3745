/*
 * Lists the command-line launch modes; None is the default zero value.
 */
namespace SytaTro
{
    public enum CommandLineLaunchMode
    {
        None, Ping, Init, Test, Directories, Send, SendAll, Mail, MailNoAck, TestConvResa
    }
}
