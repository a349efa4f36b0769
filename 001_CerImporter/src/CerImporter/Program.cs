/*
 * Entry point: parses the arguments with CommandArg, then imports the PFX through
 * CertificateManager or leaves a nonzero exit code. Codes -1, -2 and -3 come from parsing, -1 also
 * covers a missing password, and -4 means the import failed.
 */
using System;

namespace CerImporter
{
    class Program
    {
        static void Main(string[] args)
        {
            CommandArg usersCmd = new CommandArg();
            usersCmd.InputArgs(args);
            // A zero ErrorCode implies the command is Import, because the parser's final check
            // sets -1 whenever it marks Error.
            if (usersCmd.ErrorCode == 0)
            {
                if (usersCmd.UsersCommand == commandTypeEnum.Import)
                {
                    try
                    {
                        bool isExit = false;
                        // A password is required even though the parser accepts an empty -w=
                        // value.
                        if (string.IsNullOrWhiteSpace(usersCmd.Password))
                        {
                            System.Environment.ExitCode = -1;
                            isExit = true;
                        }

                        if (!isExit)
                        {
                            // Either -c or -k selects the key-checked overload. With -c alone,
                            // AppKey is null and that overload throws, which ends in exit code -4.
                            if (usersCmd.IsClearBeforeAdd || !string.IsNullOrWhiteSpace(usersCmd.AppKey))
                            {
                                CertificateManager.ImportPfx(
                                    usersCmd.FileName,
                                    usersCmd.Password,
                                    usersCmd.StoreLocation,
                                    usersCmd.StoreName,
                                    usersCmd.IsAddCertificateAuthority,
                                    usersCmd.IsClearBeforeAdd,
                                    usersCmd.AppKey);
                            }
                            else
                            {
                                CertificateManager.ImportPfx(
                                    usersCmd.FileName,
                                    usersCmd.Password,
                                    usersCmd.StoreLocation,
                                    usersCmd.StoreName,
                                    usersCmd.IsAddCertificateAuthority);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The exception has already been printed by ImportPfxImpl unless it came
                        // from the argument check in ImportPfx.
                        System.Environment.ExitCode = -4;
                    }
                }
                else
                {
                    System.Environment.ExitCode = usersCmd.ErrorCode;
                    return;
                }
            }
            else
                System.Environment.ExitCode = usersCmd.ErrorCode;
        }
    }
}
