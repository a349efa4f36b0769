namespace FenviTo
{
}
