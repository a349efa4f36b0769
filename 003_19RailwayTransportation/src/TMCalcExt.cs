/*
 * Exposes a COM-callable railway tariff calculator driven by string commands: a caller stores a
 * payload with TM_SETDATA, runs TM_EXECUTE with a command code, then reads TM_GETRESULT and
 * TM_GETLASTERROR. Each code maps to a handler that parses the stored text into light route or
 * consignment objects, calls ServiceTariffProvider, and turns the answer back into delimited text.
 * Dispatch answers come back as a tree of LogUnitResult nodes. That tree is walked recursively
 * through type-keyed dictionaries that build output rows, apply post-fixes and build numbered log
 * rows. Parsers, checks and formatters report problems through the shared _lastError field, which
 * later steps inspect to turn a success into a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using TMCalcExtended.LightObj;
using LordaLia.Tariff.TariffProviderContracts;
using Timer = System.Timers.Timer;
using TMCalcExtended.Result;

namespace TMCalcExtended
{

    /// <summary>
    /// Registered for COM with no generated class interface, so callers use the members through
    /// ITMCalcExt, and COM clients can create the object by its ProgId.
    /// </summary>
    [Guid("370cb971-ea72-49d2-8760-773399cae195"), ClassInterface(ClassInterfaceType.None), ProgId("TMCalc"), ComVisible(true)]
    public class TMCalcExt : ITMCalcExt
    {
        /// <summary>
        /// Static, so every instance in the process shares it. LogingFunc only takes the write
        /// side, which makes it a plain mutual-exclusion lock around log file creation and writes.
        /// </summary>
        private static readonly ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Created in the constructor with LogingFunc as its logging callback. Every calculation
        /// goes through it, and on failure its ErrorMessage is the text that ends up in the result
        /// and in _lastError.
        /// </summary>
        ServiceTariffProvider _tarifProvider;
        /// <summary> 
        /// У випадку успішного виконання будь якої команди серед методів, наприклад метод TM_LOGON повертає значення «OK»
        /// </summary>
        private const string _ok = "OK";

        /// <summary>
        /// Separates station codes in the route command payload. The first value is the start, the
        /// last is the end, and any values in between become via stations.
        /// </summary>
        private const char _routeDelimeter = ',';
        private const string _consResultOutDelimiter = "#";
        /// <summary>
        /// Appended after the log block of every dispatch answer and reported by
        /// ResultFormatVersion, so changing it changes the answer format that clients see.
        /// </summary>
        private const string _answerFormatVersion = "1.2";
        /// <summary>
        /// Splits the segment override line of a dispatch payload into segments. Within a segment,
        /// _SegmentValueSeparator splits four numbers: road id, tariff length, post type and
        /// transportation kind. For example, "10*150*1*0#20*80*1*0" splits into two four-value
        /// pieces.
        /// </summary>
        private const char _SegmentSeparator = '#';
        private const char _SegmentValueSeparator = '*';
        /// <summary>
        /// Ordered pairs of command code and handler. TM_EXECUTE picks the first pair whose code
        /// equals the trimmed command text, so a duplicated code would never be reached. Each
        /// handler receives the stored TM_SETDATA payload.
        /// </summary>
        private System.Collections.Generic.List<Tuple<string, Func<string, ExecuteResult>>> _knownCommands;
        /// <summary>
        /// Converters from a result-tree node to an output row, keyed by the node's exact runtime
        /// type. ConsTempResultIterator throws for any type missing here, subclasses of listed
        /// types included, and that fails the whole dispatch answer.
        /// </summary>
        private Dictionary<Type, Func<LogUnitResult, TempConsData, ConsCalcResult, InputInfo, ConsTempResult>> _knownParseFunc;
        /// <summary>
        /// Log row builders keyed by exact node type. Unlike the converter map, a missing type is
        /// not an error here: ConsOutLogBuilderIterator simply skips that node and everything below
        /// it.
        /// </summary>
        private Dictionary<Type, Action<LogUnitResult, TempLogData, int, StringBuilder>> _knownLogBuilderAct;
        /// <summary>
        /// Fixes applied to finished output rows, looked up by the exact type of each row's Source
        /// node. TariffUnitBasic has no entry, and its converter produces no row anyway.
        /// </summary>
        private Dictionary<Type, Action<ConsTempResult, TempConsData, InputInfo>> _knownPostParseFix;

        public string ResultFormatVersion
        {
            get { return _answerFormatVersion; }
        }

        /// <summary>Максимальное кол-во расчетов в рамках лицензии перевозчика</summary>
        public string MaximumCalcCount
        {
            // Taken from the last successful dispatch calculation. It stays 0 until one succeeds,
            // and GetCalcCount does not refresh it.
            get { return _maxCalcCount.ToString(); }
        }

        /// <summary>Фактическое кол-во расчетов</summary>
        public string CalcCount
        {
            get { return _calcCount.ToString(); }
        }

        /// <summary>
        /// Opened lazily by the first LogingFunc call and then kept open for the life of the
        /// instance. Each instance holds its own stream, while the lock guarding the writes is
        /// shared.
        /// </summary>
        private FileStream _logStream;

        #region WorkFileds
        /// <summary>
        /// Last payload from TM_SETDATA. TM_EXECUTE hands it to the chosen handler, and GetRoute
        /// and GetDispatch also read it directly, so it must be set before TM_EXECUTE. TM_CLEARDATA
        /// empties it.
        /// </summary>
        private string _setData = string.Empty;
        /// <summary>
        /// Cleared at the start of TM_EXECUTE and GetCalcCount, then filled by any failing step.
        /// GetRoute and GetDispatch treat a non-empty value as failure even after the provider
        /// succeeds, because formatters and segment checks record errors here instead of throwing.
        /// </summary>
        private string _lastError = string.Empty;
        /// <summary>
        /// Text returned by TM_GETRESULT: the handler's Result, whether the handler succeeded or
        /// not.
        /// </summary>
        private string _execResult = string.Empty;
        /// <summary>
        /// Value that TM_EXECUTE returns: "Ok" on success, otherwise the handler's result text or
        /// an error description.
        /// </summary>
        private string _operationResult = string.Empty;
        private int _calcCount;
        private int _maxCalcCount;
        /// <summary>
        /// Reused output buffer, used only by RouteToString. It is cleared at the start of each
        /// call, so the string from the previous call must already have been taken.
        /// </summary>
        private StringBuilder _sb = new StringBuilder();
        /// <summary>
        /// Filled once in the constructor from SystemInfo; construction fails if that call throws.
        /// </summary>
        private string _systemInfo = string.Empty;
        /// <summary>
        /// Log file path under the machine-wide application data folder, in a TmCalcExt subfolder
        /// that LogingFunc creates when it is missing.
        /// </summary>
        private readonly string _logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TmCalcExt", "TmCalcExt.log");
        #endregion

        #region ctor
        /// <summary>
        /// Builds the provider with this instance's identity and fills the command list and the
        /// three node-type maps. It then collects system information, and a failure there aborts
        /// construction after everything else has been built.
        /// </summary>
        public TMCalcExt()
        {
            // Identity passed to the provider: this assembly's version, the Windows account
            // running the process and a fixed product key.
            var instanceInfo = new ServiceTariffProviderProxy.InstanceInfo();
            instanceInfo.InstanceVersion = System.Reflection.Assembly.GetAssembly(typeof(TMCalcExt)).GetName().Version;
            instanceInfo.UserName = WindowsIdentity.GetCurrent().Name;
            instanceInfo.ProductKey = "TMCALCEXT";
            _tarifProvider = new ServiceTariffProvider(LogingFunc, instanceInfo);

            // Command codes as clients send them to TM_EXECUTE: "2.1" calculates a route, "2.4"
            // lists tariff codes and "2.5" calculates a dispatch.
            _knownCommands = new System.Collections.Generic.List<Tuple<string, Func<string, ExecuteResult>>>()
            {
                new Tuple<string, Func<string, ExecuteResult>>("2.1",   GetRoute),
                new Tuple<string, Func<string, ExecuteResult>>("2.4",   GetTariffCodes),
                new Tuple<string, Func<string, ExecuteResult>>("2.5",   GetDispatch),
            };

            _knownParseFunc = new Dictionary<Type, Func<LogUnitResult, TempConsData, ConsCalcResult, InputInfo, ConsTempResult>>()
            {
                {typeof(CountryUnit),       CountryUnitOut},
                {typeof(TariffResult),      TariffOut},
                {typeof(TariffUnitResult),  TariffUnitOut},
                {typeof(TariffUnitBasic),   TariffUnitBasicOut},
                {typeof(CoeffUnit),         CoeffUnitOut},
                {typeof(CoeffValueUnit),    CoeffValueUnitOut},
            };

            _knownLogBuilderAct = new Dictionary<Type, Action<LogUnitResult, TempLogData, int, StringBuilder>>()
            {
                {typeof(CountryUnit),       CountryUnitLogBuilder},
                {typeof(TariffResult),      TariffLogBuilder},
                {typeof(TariffUnitResult),  TariffUnitResulLogBuilder},
                {typeof(TariffUnitBasic),   TariffBasicLogBuilder},
                {typeof(CoeffUnit),         CoeffUnitLogBuilder},
                {typeof(CoeffValueUnit),    CoeffValueUnitLogBuilder},
            };

            _knownPostParseFix = new Dictionary<Type, Action<ConsTempResult, TempConsData, InputInfo>>()
            {
                {typeof(CountryUnit),       CountryUnitFix},
                {typeof(TariffResult),      TariffFix},
                {typeof(TariffUnitResult),  TariffUnitFix},
                {typeof(CoeffUnit),         CoeffUnitFix},
                {typeof(CoeffValueUnit),    CoeffValueUnitFix},
                {typeof(CoeffBase),         CoeffBasicFix},
            };

            // A system info failure is logged with full details and then rethrown as a generic
            // exception. The COM client sees creation fail with only the short message, and the
            // exception details go only to the log.
            try
            {
                var s = new SystemInfo();
                _systemInfo = s.GetSystemInfo();
            }
            catch (Exception ex)
            {
                LogingFunc("Get system info error: " + ex.ToString());
                throw new Exception("Get system info error");
            }
        }

        #endregion

        /// <summary>
        /// Accepted without any effect: returns "OK" and keeps no session state. TM_LOGOFF,
        /// TM_SHUTDOWN, TM_LOCK and TM_UNLOCK behave the same way.
        /// </summary>
        public string TM_LOGON()
        {
            return _ok;
        }

        public string TM_LOGOFF()
        {
            return _ok;
        }

        public string TM_SHUTDOWN()
        {
            return _ok;
        }

        /// <summary>
        /// Returns the message recorded by the most recent failing step. It is empty after a
        /// successful TM_EXECUTE, because that method clears it first.
        /// </summary>
        public string TM_GETLASTERROR()
        {
            return _lastError;
        }

        public string TM_LOCK()
        {
            return _ok;
        }

        public string TM_UNLOCK()
        {
            return _ok;
        }

        /// <summary>
        /// Empties the payload and the last result but leaves _lastError, so TM_GETLASTERROR still
        /// reports the previous failure.
        /// </summary>
        public string TM_CLEARDATA()
        {
            _setData = string.Empty;
            _execResult = string.Empty;
            return _ok;
        }

        /// <summary>
        /// Stores the payload for the next TM_EXECUTE without validating it; parsing happens only
        /// when a command runs.
        /// </summary>
        public string TM_SETDATA(string input)
        {
            _setData = input;
            return _ok;
        }

        public string TM_GETRESULT()
        {
            return _execResult;
        }

        /// <summary>
        /// Runs one command against the stored payload. The result and error fields are reset
        /// first, so values from an earlier command never leak into this one. The return value is a
        /// status string; the full answer is read with TM_GETRESULT.
        /// </summary>
        public string TM_EXECUTE(string input)
        {
            try
            {
                _lastError = string.Empty;
                _operationResult = string.Empty;
                _execResult = string.Empty;

                // Surrounding whitespace is ignored, so " 2.5 " matches "2.5". A null command
                // throws here and is reported through the catch block below.
                var func = _knownCommands.FirstOrDefault(x => x.Item1 == input.Trim());
                if (func != null)
                {
                    var res = func.Item2.Invoke(_setData);
                    // Stored even on failure, so in that case TM_GETRESULT returns the error text.
                    _execResult = res.Result;
                    // Success returns "Ok" with a lower-case k, unlike the "OK" constant returned
                    // by the other TM_ methods. Callers comparing case-sensitively must expect
                    // both spellings.
                    if (res.IsOk)
                        _operationResult = "Ok";
                    else
                        _operationResult = _execResult;
                }
                else
                {
                    // An unknown code leaves _execResult empty and reports the same text as both
                    // status and last error.
                    _operationResult = "Operation not supported!";
                    _lastError = _operationResult;
                }
            }
            catch (Exception e)
            {
                // Any exception that escapes a handler's own error handling becomes the status and
                // the last error, together with the command text that was run.
                _operationResult = string.Format("Error ocurred:{0}\r\nInput value:{1}", e.ToString(), input);
                _lastError = _operationResult;
            }

            return _operationResult;
        }


        /// <summary>Сведения о количестве расчетов из лицензии</summary>
        public ComCalcCount GetCalcCount()
        {
            // Reads the licence counters straight from the provider. On failure the error is
            // recorded and an empty ComCalcCount is returned, so callers must check
            // TM_GETLASTERROR to tell a failure from a real answer.
            _lastError = string.Empty;
            ServiceTariffProviderProxy.CalcCountInfo res;
            if (_tarifProvider.GetCalcCount(out res))
            {
                return TypesConverter.ConvertFromCalcCount(res);
            }
            _lastError = "Failed to check calc count: " + _tarifProvider.ErrorMessage;
            return new ComCalcCount();
        }

        public void SetTMCalcServiceAdress(string adress)
        {
            AppConfig.TMCalcServiceAdress = "http://" + adress + "/TMCalcService";
        }

        /// <summary>
        /// Handles command 2.1. It parses the stored payload as a station list, asks the provider
        /// for a route dated now and formats the route with RouteToString. Any parse, provider or
        /// formatting error makes the result fail, with the message as Result.
        /// </summary>
        private ExecuteResult GetRoute(string input)
        {
            var res = new ExecuteResult() { Result = string.Empty };
            RouteHeaderLight route;
            if (ParseRoute(_setData, out route))
            {
                RouteLight calculatedRoute;
                if (_tarifProvider.CalcRoute(DateTime.Now, route, out calculatedRoute))
                {
                    res.IsOk = true;
                    res.Result = RouteToString(calculatedRoute);
                    // RouteToString reports exceptions through _lastError rather than throwing, so
                    // a recorded error turns an apparent success into a failure that carries that
                    // message.
                    if (_lastError != string.Empty)
                    {
                        res.IsOk = false;
                        res.Result = _lastError;
                    }
                }
                else
                {
                    res.IsOk = false;
                    res.Result = _tarifProvider.ErrorMessage;
                    _lastError = res.Result;
                }
            }
            else
            {
                // Reached when ParseRoute returns false. The generic message replaces whatever
                // ParseRoute recorded, so exception details from parsing reach only the log file.
                res.IsOk = false;
                res.Result = "Input params error!";
                _lastError = res.Result;
            }

            return res;
        }

        /// <summary>
        /// Handles command 2.5. Without segment overrides, the provider calculates the consignment
        /// on its own route. With overrides, the route is fetched first, checked against the
        /// overrides and patched, then used for the calculation. Both paths format through
        /// ConsToString and update the licence counters only on success.
        /// </summary>
        private ExecuteResult GetDispatch(string input)
        {
            var res = new ExecuteResult() { Result = string.Empty };
            ConsLight cons;
            InputInfo inputInfo;
            List<TariffSegmentSettingsLight> routeSegments;
            int postType;
            if (ParseCons(_setData, out cons, out inputInfo, out routeSegments, out postType))
            {
                ConsCalcResult calcResult;

                LightObj.RouteConsLight routeCons=null;
                // ParseRouteLenght returns an empty list for "-1", or when no piece has four
                // values, and an empty list selects the plain calculation.
                if (routeSegments.Count == 0)
                {
                    if (_tarifProvider.CalcCons(cons.ModelDate, cons, out calcResult))
                    {
                        res.IsOk = true;
                        res.Result = ConsToString(calcResult, inputInfo);
                        _calcCount = calcResult.CalcCount;
                        _maxCalcCount = calcResult.MaximumCalcCount;
                    }
                    else
                    {
                        res.IsOk = false;
                        res.Result = _tarifProvider.ErrorMessage;
                        _lastError = res.Result;
                    }
                }
                else if (_tarifProvider.CalcRouteCons(cons.ModelDate, cons.RouteHeader, out routeCons))
                {
                    // Marks the route as custom before it is patched and passed to
                    // CalcConsWithRoute.
                    routeCons.IsCustomRoute = true;
                    // CheckSegments runs first and && short-circuits, so ReplaceTariffLenght runs
                    // only when the override count equals the route's segment count. That keeps
                    // its index-based reads of the override list in range.
                    if (CheckSegments(routeCons, routeSegments) && ReplaceTariffLenght(routeCons, routeSegments))
                    {
                        if (_tarifProvider.CalcConsWithRoute(cons.ModelDate, cons, routeCons, out calcResult))
                        {
                            res.IsOk = true;
                            res.Result = ConsToString(calcResult, inputInfo);
                            _calcCount = calcResult.CalcCount;
                            _maxCalcCount = calcResult.MaximumCalcCount;
                        }
                        else
                        {
                            res.IsOk = false;
                            res.Result = _tarifProvider.ErrorMessage;
                            _lastError = res.Result;
                        }
                    }
                    else
                    {
                        // CheckSegments or ReplaceTariffLenght left a message in _lastError, and
                        // that message becomes the result text.
                        res.IsOk = false;
                        res.Result = _lastError;
                    }
                }
                else
                {
                    res.IsOk = false;
                    res.Result = _tarifProvider.ErrorMessage;
                    _lastError = res.Result;
                }
            }
            else
            {
                res.IsOk = false;
                res.Result = "Input params error!";
                _lastError = res.Result;
            }

            // ConsToString reports exceptions through _lastError and returns an empty string, so
            // this final check turns such a success into a failure.
            if (res.IsOk && _lastError != string.Empty)
            {
                res.IsOk = false;
                res.Result = _lastError;
            }

            return res;
        }

        /// <summary>
        /// Handles command 2.4. It fetches every tariff code and keeps those matching an optional
        /// filter of up to three lines: mode, parent code and code. Each matching code is written
        /// as one '#'-joined line.
        /// </summary>
        private ExecuteResult GetTariffCodes(string input)
        {
            var res = new ExecuteResult() { Result = string.Empty };
            var strBuilder = new StringBuilder();

            //the first value is Mode, the second - ParentCode, the third - Code
            string[] inputValues;
            // A blank payload means no filter. A trailing newline adds an empty line: "5\n" splits
            // into "5" and "", which takes the two-value branch with a blank parent code filter.
            if (string.IsNullOrWhiteSpace(input))
                inputValues = new string[] { };
            else
                inputValues = input.Split('\n');

            CodeTariff[] tariffCodes;
            if (_tarifProvider.GetTariffCodes(out tariffCodes))
            {
                foreach (var tCode in tariffCodes)
                {
                    // Four or more lines match none of the branches below, so the answer is empty
                    // but is still reported as success.
                    if (inputValues.Length == 0)
                    {
                        // Each row has six fields: scheme using, parent code, code, name, 1 or 0
                        // for the show-in-document flag, and mode. Rows are separated by '\n',
                        // with no separator before the first row.
                        strBuilder.Append(strBuilder.Length > 0 ? "\n" : "").Append(string.Format("{0}#{1}#{2}#{3}#{4}#{5}", tCode.SchemeUsing, tCode.ParentCode, tCode.Code, tCode.Name, tCode.IsShowInDoc ? "1" : "0", tCode.Mode));
                    }
                    else if (inputValues.Length == 1)
                    {
                        uint fMode;
                        // With a single line, the mode must parse as an unsigned number.
                        // Non-numeric text matches nothing rather than acting as no filter.
                        if (uint.TryParse(inputValues[0], out fMode))
                        {
                            if (tCode.Mode == fMode)
                            {
                                strBuilder.Append(strBuilder.Length > 0 ? "\n" : "").Append(string.Format("{0}#{1}#{2}#{3}#{4}#{5}", tCode.SchemeUsing, tCode.ParentCode, tCode.Code, tCode.Name, tCode.IsShowInDoc ? "1" : "0", tCode.Mode));
                            }
                        }
                    }
                    else if (inputValues.Length == 2)
                    {
                        uint fMode, fParentCode;
                        // With two lines, a blank value is a wildcard and a non-blank one must
                        // parse and match. For "\n7" the mode is ignored and only codes with
                        // parent code 7 are kept. For "x\n7" nothing is kept, because "x" fails to
                        // parse.
                        if ((string.IsNullOrWhiteSpace(inputValues[0]) || (!string.IsNullOrWhiteSpace(inputValues[0]) && uint.TryParse(inputValues[0], out fMode) && tCode.Mode == fMode)) &&
                            (string.IsNullOrWhiteSpace(inputValues[1]) || (!string.IsNullOrWhiteSpace(inputValues[1]) && uint.TryParse(inputValues[1], out fParentCode) && tCode.ParentCode == fParentCode)))
                        {
                            strBuilder.Append(strBuilder.Length > 0 ? "\n" : "").Append(string.Format("{0}#{1}#{2}#{3}#{4}#{5}", tCode.SchemeUsing, tCode.ParentCode, tCode.Code, tCode.Name, tCode.IsShowInDoc ? "1" : "0", tCode.Mode));
                        }
                    }
                    else if (inputValues.Length == 3)
                    {
                        uint fMode;
                        // Three lines apply the same wildcard rule to mode, parent code and code
                        // in turn. The tests are nested, so each field is checked only when the
                        // previous one matched.
                        if (string.IsNullOrWhiteSpace(inputValues[0]) || (!string.IsNullOrWhiteSpace(inputValues[0]) && uint.TryParse(inputValues[0], out fMode) && tCode.Mode == fMode))
                        {
                            uint fParentCode;
                            if (string.IsNullOrWhiteSpace(inputValues[1]) || (!string.IsNullOrWhiteSpace(inputValues[1]) && uint.TryParse(inputValues[1], out fParentCode) && tCode.ParentCode == fParentCode))
                            {
                                uint fCode;
                                if (string.IsNullOrWhiteSpace(inputValues[2]) || (!string.IsNullOrWhiteSpace(inputValues[2]) && uint.TryParse(inputValues[2], out fCode) && tCode.Code == fCode))
                                {
                                    strBuilder.Append(strBuilder.Length > 0 ? "\n" : "").Append(string.Format("{0}#{1}#{2}#{3}#{4}#{5}", tCode.SchemeUsing, tCode.ParentCode, tCode.Code, tCode.Name, tCode.IsShowInDoc ? "1" : "0", tCode.Mode));
                                }
                            }
                        }
                    }

                }
                res.IsOk = true;
                res.Result = strBuilder.ToString();
            }
            else
            {
                // A provider failure puts its message both into the result and into _lastError.
                strBuilder.Append(_tarifProvider.ErrorMessage);
                _lastError = _tarifProvider.ErrorMessage;
                res.IsOk = false;
                res.Result = strBuilder.ToString();
            }
            return res;
        }

        /// <summary>
        /// Проверка сегментов для расчета по дорогам
        /// </summary>
        private bool CheckSegments(LightObj.RouteConsLight routeCons, List<TariffSegmentSettingsLight> tariffSett)
        {
            // Flattens the road segments of the supply, outbound and return routes in that order,
            // skipping absent routes. The override list must have the same length, with the same
            // road id at each index, and the first mismatch records a message naming the index and
            // stops.
            bool res = true;
            System.Collections.Generic.List<RouteSegmentLight> routeSegments = new System.Collections.Generic.List<RouteSegmentLight>();
            if (routeCons.RouteSupply != null)
            {
                foreach (var item in routeCons.RouteSupply.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }
            if (routeCons.RouteTo != null)
            {
                foreach (var item in routeCons.RouteTo.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }
            if (routeCons.RouteBack != null)
            {
                foreach (var item in routeCons.RouteBack.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }
            // For example, a route with segments on roads 10, 20 and 10 accepts overrides only
            // with road ids 10, 20 and 10 in that order; two or four overrides fail on count
            // alone.
            if (routeSegments.Count == tariffSett.Count)
            {
                for (int i = 0; i < routeSegments.Count; i++)
                {
                    if (routeSegments[i].FirstStation.RwAdminId != tariffSett[i].RwAdminId)
                    {
                        this._lastError = string.Format("Помилковий код залізної дороги (RwAdminId) для сегменту з індексом {0}, очікувався {1}, маємо {2}.", i, routeSegments[i].FirstStation.RwAdminId, tariffSett[i].RwAdminId);
                        res = false;
                        break;
                    }
                }
            }
            else
            {
                this._lastError = "Кількість сегментів відрізняється від кількості сегментів в маршруті.";
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Подмена данных по длине сегментов, предоставленных пользовательским входом
        /// </summary>
        private bool ReplaceTariffLenght(LightObj.RouteConsLight routeCons, List<TariffSegmentSettingsLight> segmentsTariffLenght)
        {
            // Writes the user's tariff length, post type and transportation kind into each
            // flattened route segment, then recomputes each route's total tariff length from the
            // override list. It needs the override list to be at least as long as the flattened
            // segments, which GetDispatch ensures by calling CheckSegments first.
            bool res = true;
            System.Collections.Generic.List<RouteSegmentLight> routeSegments = new System.Collections.Generic.List<RouteSegmentLight>();

            if (routeCons.RouteSupply != null)
            {
                foreach (var item in routeCons.RouteSupply.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }
            if (routeCons.RouteTo != null)
            {
                foreach (var item in routeCons.RouteTo.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }
            if (routeCons.RouteBack != null)
            {
                foreach (var item in routeCons.RouteBack.RwAdminsSegments)
                {
                    routeSegments.Add(item);
                }
            }

            // The segment objects in this list are the route's own, so these assignments change
            // the route passed on to CalcConsWithRoute. A road id mismatch stops the loop with an
            // error, but the totals below are still recomputed.
            for (int i = 0; i < routeSegments.Count; i++)
            {
                if (routeSegments[i].FirstStation.RwAdminId == segmentsTariffLenght[i].RwAdminId)
                {
                    routeSegments[i].TariffLength = segmentsTariffLenght[i].TariffLenght;
                    // Both pairs are built with an empty text key and the numeric enum value taken
                    // from the override.
                    routeSegments[i].PostsType = new KeyValuePair<string, int>("", (int)(segmentsTariffLenght[i].PostType));
                    routeSegments[i].TransportationKind = new KeyValuePair<string, int>("", (int)segmentsTariffLenght[i].TransportationKind);
                }
                else
                {
                    var rwAdminFromRoute = routeSegments[i].FirstStation.RwAdminId;
                    var rwAdminFromUser = segmentsTariffLenght[i].RwAdminId;
                    this._lastError = string.Format("Помилковий код залізної дороги (RwAdminId) для сегменту з індексом {0}, очікувався {1}, маємо {2}.", i, rwAdminFromRoute, rwAdminFromUser);
                    res = false;
                    break;
                }
            }

            // Each route takes its own slice of overrides in flattening order, and an absent route
            // takes none. With 1 supply, 2 outbound and 1 return segment and lengths 10, 20, 30
            // and 40, the totals become 10, 50 and 40.
            int maxIndex = 0;
            if (routeCons.RouteSupply != null)
            {
                int len = segmentsTariffLenght.Take(routeCons.RouteSupply.RwAdminsSegments.Count).Sum(x => x.TariffLenght);
                routeCons.RouteSupply.RouteTariffLength = len;

                maxIndex += routeCons.RouteSupply.RwAdminsSegments.Count;
            }
            if (routeCons.RouteTo != null)
            {
                routeCons.RouteTo.RouteTariffLength = segmentsTariffLenght.GetRange(maxIndex, routeCons.RouteTo.RwAdminsSegments.Count).Sum(x => x.TariffLenght);
                maxIndex += routeCons.RouteTo.RwAdminsSegments.Count;
            }
            if (routeCons.RouteBack != null)
            {
                // The return route sums everything after the earlier slices rather than a counted
                // slice.
                routeCons.RouteBack.RouteTariffLength = segmentsTariffLenght.Skip(maxIndex).Sum(x => x.TariffLenght);
            }
            return res;
        }

        /// <summary>
        /// Splits the payload on commas into the start, optional via stations and the end,
        /// converting each code with Helper.Ecp5ToEcp6. "A,B,C" gives start A, via B and end C. A
        /// single value or empty text returns false without setting _lastError.
        /// </summary>
        private bool ParseRoute(string input, out RouteHeaderLight route)
        {
            bool res = false;
            route = new RouteHeaderLight();
            try
            {
                string[] inputValues = input.Split(_routeDelimeter);
                if (inputValues.Length > 1)
                {
                    route.StationFrom = new StationLight(Helper.Ecp5ToEcp6(inputValues[0]));
                    route.StationTo = new StationLight(Helper.Ecp5ToEcp6(inputValues[inputValues.Length - 1]));
                    for (int j = 1; j < inputValues.Length - 1; j++)
                    {
                        StationLight via = new StationLight(Helper.Ecp5ToEcp6(inputValues[j]));
                        route.ViaStations.Add(via);
                    }
                    res = true;
                }
            }
            catch (Exception e)
            {
                _lastError = string.Format("Route parse error:\r\n{0}", e.ToString());
                LogingFunc("Route parse error: " + e.ToString());
            }

            return res;
        }

        /// <summary>
        /// Turns the dispatch payload into a ConsLight. The payload is line-based: 0 date, 1
        /// fallback stations, 2 source and destination countries, 3 post type, 4 start and end
        /// stations, 5 segment overrides, 6 road id, 7 dispatch purpose, 8 merge flag, 9 two cargo
        /// codes, 10 weight, 11 tonnage, 12 ownership, 13 cargo value, 14 speed, 15 axes, 16 entity
        /// count, 17 '#'-separated properties, 18 coefficient codes. The method returns true only
        /// when every field converts.
        /// </summary>
        private bool ParseCons(string input, out ConsLight cons, out InputInfo inputInfo,out List<TariffSegmentSettingsLight> routeSegments, out int postType)
        {
            bool res = false;
            inputInfo = new InputInfo();
            routeSegments = new List<TariffSegmentSettingsLight>();
            cons = null;
            postType = 0;
            try
            {
                cons = null;
                bool isConverted = true;
                // These starting values are not fallbacks. Each one is later passed to TryParse,
                // which writes 0 when parsing fails, and such a failure already makes the whole
                // parse fail.
                int sourceCountry = 0
                    , destCountry = 0
                    , embargoKind = 0
                    , escortCount = 0
                    , ownership = 0
                    , wagonOwnership = 0
                    , speed = 1
                    , Axis = 4
                    , entityCount = 1
                    , rwAdminId = 0
                    , terRegRwAdmin = 0
                    , regRwAdmin = 0;
                
                FormationPlanEnum formationPlanEnum = FormationPlanEnum.Wagon;
                int purposeDispatch = 1;
                float DispatchWeight, FreightTonnage;
                int cargoValue;
                int RollingStockId = 0;
                int etsngCode, gngCode;
                int cargoEtsngCode = 0, cargoGngCode = 0;
                int oversizeInfo = 0;
                bool isNotSendMerge = false;
                int dangerClass = 0, dangerSubClass = 0;
                OversizeLight oversize = new OversizeLight();
                RsTypeLight rsType = new RsTypeLight();
                CargoLight cargoMerge = new CargoLight();
                int senderKS = 0, sellerKS = 0, recipientKS = 0;

                List<int> codes = new List<int>();
                // Removing '\r' lets CRLF and LF payloads split the same way. Fewer than 19 lines,
                // or too few comma or '#' parts, throws an index exception that the catch below
                // turns into a failed parse.
                input = input.Replace("\r", "");
                var inputWords = input.Split('\n');
                var sourceStations = inputWords[1].Split(',');
                var destStations = inputWords[4].Split(',');
                var sourceCountries = inputWords[2].Split(',');
                var dispatchProperties = inputWords[17].Split('#');

                var ekDestStations = inputWords[9].Split(',');

                // Results are combined with &=, which evaluates both sides. Every field is
                // therefore still parsed after a failure, and the flag ends false if any single
                // field failed.
                isConverted &= int.TryParse(sourceCountries[0], out sourceCountry);
                isConverted &= int.TryParse(sourceCountries[1], out destCountry);
                isConverted &= int.TryParse(inputWords[3], out postType);
                isConverted &= ParseRouteLenght(inputWords[5], out routeSegments);
                isConverted &= int.TryParse(inputWords[6], out rwAdminId);
                isConverted &= int.TryParse(inputWords[7], out purposeDispatch);
                // Purpose 3 is handled exactly like purpose 1, including the formation plan and
                // the wagon-based layout below.
                if (purposeDispatch == 3)
                    purposeDispatch = 1;
                isConverted &= Enum.TryParse(purposeDispatch.ToString(), out formationPlanEnum);
                if (!string.IsNullOrWhiteSpace(inputWords[8]))
                {
                    isNotSendMerge = inputWords[8] != "1";
                }
                else
                {
                    isConverted = false;
                }

                isConverted &= float.TryParse(inputWords[10], out DispatchWeight);
                isConverted &= float.TryParse(inputWords[11], out FreightTonnage);
                isConverted &= int.TryParse(inputWords[12], out ownership);
                isConverted &= int.TryParse(inputWords[13], out cargoValue);
                isConverted &= int.TryParse(inputWords[14], out speed);
                isConverted &= int.TryParse(inputWords[15], out Axis);
                isConverted &= int.TryParse(inputWords[16], out entityCount);
                isConverted &= int.TryParse(ekDestStations[0], out etsngCode);
                isConverted &= int.TryParse(ekDestStations[1], out gngCode);

                if(string.IsNullOrWhiteSpace(destStations[0]))
                {
                    destStations[0] = sourceStations[0];
                }
                if (string.IsNullOrWhiteSpace(destStations[1]))
                {
                    destStations[1] = sourceStations[1];
                }
                DateTime dispatchDateTime;
                // The date must match the day.month.year pattern exactly, with two-digit day and
                // month and a four-digit year. It becomes ModelDate, the date GetDispatch passes
                // to the provider.
                isConverted &= DateTime.TryParseExact(inputWords[0], "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out dispatchDateTime);

                // Initial value later stored in wagon.PurposeWagonUsing: 1 or 512 under the wagon
                // plan, depending on the merge flag, and 2 otherwise. Property 4 below may replace
                // it.
                if (formationPlanEnum == FormationPlanEnum.Wagon)
                {
                    if (!isNotSendMerge)
                    {
                        oversizeInfo = 1;
                    }
                    else
                    {
                        oversizeInfo = 512;
                    }
                }
                else
                    oversizeInfo = 2;


                // Property 2 holds two digits, danger class then subclass, so "21" gives class 2
                // and subclass 1. Any other length fails the parse.
                if (dispatchProperties[2].Length == 2)
                {
                    dangerClass = dispatchProperties[2][0] - '0';
                    dangerSubClass = dispatchProperties[2][1] - '0';
                    isConverted &= true;
                }
                else
                    isConverted = false;

                
                isConverted &= int.TryParse(dispatchProperties[3], out embargoKind);
                
                // Property 4's first character is read as a digit. Under the wagon plan, 0 keeps
                // the value above, 1 sets 8 and 2 sets 4; other plans accept only 0. An empty
                // property throws and fails the parse.
                if (formationPlanEnum == FormationPlanEnum.Wagon)
                {
                    if (dispatchProperties[4][0] - '0' == 0)
                        isConverted &= true;
                    else if (dispatchProperties[4][0] - '0' == 1)
                    {
                        oversizeInfo = 8;
                        isConverted &= true;
                    }
                    else if (dispatchProperties[4][0] - '0' == 2)
                    {
                        oversizeInfo = 4;
                        isConverted &= true;
                    }
                    else
                        isConverted = false;
                }
                else
                {
                    if (dispatchProperties[4][0] - '0' != 0)
                        isConverted = false;
                }

                // Property 5 holds up to four digits, right-aligned into a four-element array with
                // leading zeros. "12" becomes 0,0,1,2, and an empty value gives all zeros.
                if (dispatchProperties[5].Length <= 4)
                {
                    
                    int[] intArray = new int[4];
                    int j = 3;
                    for (int i = dispatchProperties[5].Length - 1; i >= 0; i--)
                    {
                        intArray[j--] = dispatchProperties[5][i] - '0';
                    }
                    oversize.SetOversize(intArray);
                }
                else
                    isConverted = false;
                                
                // Remaining properties in order: 6 escort count; 7 rolling stock id; 8 wagon
                // ownership; 9 and 10 the cargo codes used without merging; 11 to 13 sender,
                // forwarder and recipient; 15 and 16 the wagon and container registration road
                // ids.
                isConverted &= int.TryParse(dispatchProperties[6], out escortCount);
                isConverted &= int.TryParse(dispatchProperties[7], out RollingStockId);


                isConverted &= int.TryParse(dispatchProperties[8], out wagonOwnership);
                isConverted &= int.TryParse(dispatchProperties[9], out cargoEtsngCode);
                isConverted &= int.TryParse(dispatchProperties[10], out cargoGngCode);
                isConverted &= int.TryParse(dispatchProperties[11], out senderKS);
                isConverted &= int.TryParse(dispatchProperties[12], out sellerKS);
                isConverted &= int.TryParse(dispatchProperties[13], out recipientKS);
                isConverted &= int.TryParse(dispatchProperties[15], out regRwAdmin);
                isConverted &= int.TryParse(dispatchProperties[16], out terRegRwAdmin);

                // Coefficient codes are comma-separated, and decimals are truncated, so "12,3.7"
                // gives 12 and 3. An empty line still yields one empty value, which fails to
                // parse, so at least one code is required. Decimal parsing follows the current
                // culture.
                foreach (var valueStr in inputWords[18].Split(','))
                {
                    int valueCost;
                    float valueCostDouble;
                    bool isConvertedValue = int.TryParse(valueStr, out valueCost);
                    if (!isConvertedValue)
                    {
                        isConvertedValue = float.TryParse(valueStr, out valueCostDouble);
                        if (isConvertedValue)
                            valueCost = (int)valueCostDouble;
                    }
                    isConverted &= isConvertedValue;

                    if (isConvertedValue)
                        codes.Add(valueCost);
                }

                // Objects are built only when every field converted; otherwise cons stays null and
                // the method returns false.
                if (isConverted)
                {
                    inputInfo.EscortCount = escortCount;
                    inputInfo.Axis = Axis;

                    ConsCargoEstimationLight consCargoEstimation = new ConsCargoEstimationLight();
                    ConsSpecialRateLight consSpecialRate = new ConsSpecialRateLight();

                    consSpecialRate.Forwarder = new KeyValuePair<string, int>("", sellerKS);
                    consSpecialRate.Recipient = new KeyValuePair<string, int>("", recipientKS);
                    consSpecialRate.Sender = new KeyValuePair<string, int>("", senderKS);

                    cons = new ConsLight();
                    cons.CargoEstimation = consCargoEstimation;
                    cons.SpecialRate = consSpecialRate;
                    cons.DateCreated = DateTime.Now;
                    var rLight = new RouteHeaderLight();

                    rLight.StationFrom = new StationLight(Helper.Ecp5ToEcp6(destStations[0]));
                    rLight.StationFrom.RwAdminId = rwAdminId;
                    rLight.StationTo = new StationLight(Helper.Ecp5ToEcp6(destStations[1]));
                    rLight.StationTo.RwAdminId = rwAdminId;
                    rLight.CountrySource = new KeyValuePair<string, int>("", sourceCountry);
                    rLight.CountryTarget = new KeyValuePair<string, int>("", destCountry);

                    // The formation type is 1 under the wagon plan. Otherwise it is 2 when the
                    // rolling stock id from property 7 is in ContainerCodes.LargeContainerCodes,
                    // and 3 when it is not.
                    if (formationPlanEnum == FormationPlanEnum.Wagon)
                        rLight.TypeFormation = new KeyValuePair<string, int>("", 1);
                    else
                    {
                        if (ContainerCodes.LargeContainerCodes.Contains(RollingStockId))
                            rLight.TypeFormation = new KeyValuePair<string, int>("", 2);
                        else
                            rLight.TypeFormation = new KeyValuePair<string, int>("", 3);
                    }

                    if (!isNotSendMerge && formationPlanEnum == FormationPlanEnum.Wagon)
                    {
                        cargoMerge.EtsngCode = etsngCode;
                        cargoMerge.GngCode = gngCode;
                    }
                    else
                    {
                        cargoMerge.EtsngCode = cargoEtsngCode;
                        cargoMerge.GngCode = cargoGngCode;
                    }


                    cargoMerge.DangerClass = dangerClass;
                    cargoMerge.DangerSubClass = dangerSubClass;
                    cargoMerge.EtsngRwAdmin = new KeyValuePair<string, int>("", Helper.GetEtsngRwAdmin(rwAdminId));
                    cargoMerge.Ett = "";
                    cargoMerge.Oversize = oversize;
                    cargoMerge.RealWeight = DispatchWeight;
                    cargoMerge.TariffClass = "";

                    rsType.FreightCapacity = FreightTonnage;

                    List<List<WagonLight>> listOfWagonGroups = new List<List<WagonLight>>();
                    listOfWagonGroups.Add(new List<WagonLight>());



                    WagonLight wagon = new WagonLight();
                    wagon.Axis = Axis;
                    wagon.RealFreightCapacity = FreightTonnage;
                    wagon.Owner = new KeyValuePair<string, int>("", 0);
                    wagon.Number = string.Empty;
                    wagon.Length = 0;
                    wagon.Containers = new System.Collections.Generic.List<ContainerLight>();
                    wagon.Substitution = new KeyValuePair<string, int>("", embargoKind);
                    wagon.TareWeight = 0;
                    wagon.PurposeWagonUsing = new KeyValuePair<string, int>("", oversizeInfo);
                    wagon.EquipmentWeight = 0;
                    wagon.WagonOversize = oversize;
                    wagon.RsType = rsType;

                    wagon.RegRwAdmin = new KeyValuePair<string, int>("", regRwAdmin);

                    ContainerLight container;
                    DispatchParametersLight dispatchParameters;
                    DispatchLight dispatch;
                    // Purpose 2 builds one wagon carrying entityCount cloned containers, with the
                    // cargo value as the container's rolling stock id. Other purposes build
                    // entityCount cloned wagons, each holding the cargo, with the cargo value as
                    // the wagon's rolling stock id. Property 7 and the wagon ownership apply only
                    // in the container case.
                    if (purposeDispatch == 2)
                    {
                        wagon.RsType.RollingStockId = RollingStockId;
                        wagon.Ownership = new KeyValuePair<string, int>("", wagonOwnership);
                        container = new ContainerLight();
                        container.Cargoes = new List<CargoLight>();
                        container.Number = string.Empty;
                        container.Cargoes.Add(cargoMerge);
                        container.RegRwAdmin = new KeyValuePair<string, int>("", terRegRwAdmin);
                        container.Ownership = new KeyValuePair<string, int>("", ownership);
                        container.Owner = new KeyValuePair<string, int>("", 0);
                        container.TareWeight = 0;
                        var containerRsType = new RsTypeLight();
                        containerRsType.FreightCapacity = FreightTonnage;
                        containerRsType.RollingStockId = cargoValue;
                        container.RsType = containerRsType;
                        for (int j = 0; j < entityCount; j++)
                        {
                            wagon.Containers.Add((ContainerLight)Helper.CloneBoxBase(container));                            
                        }
                        listOfWagonGroups[0].Add(wagon);

                    }
                    else
                    {
                        wagon.Cargoes = new List<CargoLight>();
                        wagon.Cargoes.Add(cargoMerge);
                        wagon.RsType.RollingStockId = cargoValue;

                        wagon.Ownership = new KeyValuePair<string, int>("", ownership);
                        for (int j = 0; j < entityCount; j++)
                        {
                            listOfWagonGroups[0].Add((WagonLight)Helper.CloneBoxBase(wagon));
                        }
                    }
                    // Only the first wagon carries the escort count. With an entity count of zero
                    // and a non-container purpose the group is empty, so this access throws and
                    // the parse fails.
                    listOfWagonGroups[0][0].EscortCount = escortCount;


                    // The return flag is set to 1 here unconditionally, and grouping is turned on
                    // only for more than one entity.
                    dispatchParameters = new DispatchParametersLight();
                    dispatchParameters.IsComeback = new KeyValuePair<string, int>("", 1);

                    if (entityCount > 1)
                        dispatchParameters.IsGroupedDispatch = true;
                    dispatchParameters.Speed = new KeyValuePair<string, int>("", speed);

                    dispatch = new DispatchLight();

                    dispatch.DispatchBaseType = purposeDispatch;
                    dispatch.DispatchParameters = dispatchParameters;
                    // Called after the base type and parameters are assigned, and given the
                    // formation plan and the single wagon group.
                    dispatch.DispatchCategory = Helper.GetDispatchCategory(dispatch, formationPlanEnum,listOfWagonGroups);

                    cons.Dispatch = dispatch;
                    cons.RouteHeader = new RouteHeaderConsLight(rLight);
                    cons.Locomotive = new ConsLocomotiveLight();

                    var coeffCons = new ConsCoeffLight();
                    coeffCons.Codes = new List<KeyValuePair<string, int>>();
                    coeffCons.IsByDefault = false;
                    for (int i = 0; i < codes.Count; i++)
                    {
                        coeffCons.Codes.Add(new KeyValuePair<string, int>("", codes[i]));
                    }
                    cons.CoeffCons = coeffCons;
                    cons.WagonsSet = listOfWagonGroups;
                    cons.ModelDate = dispatchDateTime;

                    res = true;
                }
                // Runs after both outcomes, so it receives null when conversion failed.
                PostParseFix.FixCons(cons);
            }
            catch (Exception e)
            {
                _lastError = string.Format("Cons parse error:\r\n{0}", e.ToString());
                LogingFunc("Cons parse error: " + e.ToString());
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Reads segment overrides, where "-1" means none and yields an empty list with success.
        /// Pieces without exactly four '*' values are skipped silently, so empty text also yields
        /// an empty list. A non-numeric value, or a post type or transportation kind not defined in
        /// its enum, makes the whole line fail.
        /// </summary>
        private bool ParseRouteLenght(string value, out List<TariffSegmentSettingsLight> routeSeg)
        {
            bool res = false;
            routeSeg = new List<TariffSegmentSettingsLight>();

            int tmpValue;
            if (int.TryParse(value, out tmpValue))
            {
                if (tmpValue == -1)
                {
                    res = true;
                    return res;
                }
            }

            var spl = value.Split(_SegmentSeparator);
            if (spl.Length > 0)
            {
                foreach (var s in spl)
                {
                    var s1 = s.Split(_SegmentValueSeparator);
                    if (s1.Length == 4)
                    {
                        TariffSegmentSettingsLight item = new TariffSegmentSettingsLight();
                        int rwAdminId;
                        if (!int.TryParse(s1[0], out rwAdminId))
                        {
                            res = false;
                            return res;
                        }
                        item.RwAdminId = rwAdminId;

                        int tariffLenght;
                        if (!int.TryParse(s1[1], out tariffLenght))
                        {
                            res = false;
                            return res;
                        }
                        item.TariffLenght = tariffLenght;

                        int postType;
                        if (!int.TryParse(s1[2], out postType) || !Enum.IsDefined(typeof(PostsTypeEnum), postType))
                        {
                                res = false;
                                return res;
                        }
                        item.PostType = (PostsTypeEnum)postType;


                        int transportationKind;
                        if (!int.TryParse(s1[3], out transportationKind) || !Enum.IsDefined(typeof(TransportationKindEnum), transportationKind))
                        {
                                res = false;
                                return res;
                        }
                        item.TransportationKind = (TransportationKindEnum)transportationKind;

                        routeSeg.Add(item);
                    }
                }
            }

            res = true;
            return res;
        }

        #region Out
        /// <summary>
        /// Formats a calculated route as LF-separated text in three blocks, each preceded by its
        /// count: segments as road=length joined by commas; each distinct road as start station id,
        /// end station id and road=length; and trace points as station id=distance. A null route
        /// gives an empty string, and an exception records _lastError and returns whatever was
        /// written so far.
        /// </summary>
        private string RouteToString(RouteLight route)
        {
            try
            {
                _sb.Clear();
                if (route != null)
                {
                    bool tmpIsFirst = true;
                    _sb.AppendLine(route.RwAdminsSegments.Count.ToString());
                    foreach (var rws in route.RwAdminsSegments)
                    {
                        if (tmpIsFirst)
                            tmpIsFirst = false;
                        else
                            _sb.Append(",");
                        // Written before the merge below, so this line shows each segment's own
                        // length.
                        _sb.Append(rws.FirstStation.RwAdminId + "=" + rws.TariffLength);
                    }
                    _sb.Append("\r\n");
                    _sb.AppendLine();

                    // Segments on the same road id are merged into the first one seen: its last
                    // station moves forward and the lengths add up. Roads 10 (50), 20 (30) and 10
                    // (20) give road 10 with 70 and road 20 with 30. The dictionary holds the
                    // route's own segment objects, so the route itself is altered.
                    var distinctRws = new Dictionary<int, RouteSegmentLight>();
                    foreach (RouteSegmentLight routeSeg in route.RwAdminsSegments)
                    {
                        if (distinctRws.ContainsKey(routeSeg.FirstStation.RwAdminId))
                        {
                            distinctRws[routeSeg.FirstStation.RwAdminId].LastStation = routeSeg.LastStation;
                            distinctRws[routeSeg.FirstStation.RwAdminId].TariffLength += routeSeg.TariffLength;
                        }
                        else
                        {
                            distinctRws[routeSeg.FirstStation.RwAdminId] = routeSeg;
                        }
                    }

                    _sb.AppendLine(distinctRws.Count.ToString());

                    //тупо повторение трассы, но для совместимости придется повторить функционал тм1 (а именно: в строках "mfrom-mto", где mfrom - код ст. начала дороги, mto - код ст. конца дороги)
                    foreach (var dRws in distinctRws)
                    {
                        _sb.AppendLine(string.Format("{0},{1},{2}={3}", dRws.Value.FirstStation.Id, dRws.Value.LastStation.Id, dRws.Key, dRws.Value.TariffLength));
                    }

                    _sb.AppendLine();
                    _sb.AppendLine(route.RouteTrace.Count.ToString());
                    foreach (RouteTraceLight routeTrace in route.RouteTrace)
                    {
                        _sb.AppendLine(string.Format("{0}={1}", routeTrace.Station.Id, routeTrace.Distance));
                    }
                    _sb.AppendLine();
                    // Every CRLF pair, including the newlines AppendLine writes on Windows,
                    // becomes '\n', so the answer uses LF only.
                    _sb.Replace("\r\n", "\n");
                }

            }
            catch (Exception e)
            {
                _lastError = string.Format("Calculated route parse error:\r\n{0}", e.ToString());
                LogingFunc("Calculated route parse error: " + e.ToString());
            }

            return _sb.ToString();
        }

        /// <summary>
        /// Builds the dispatch answer from the provider's result tree in two passes. The first pass
        /// converts each country unit's subtree into rows and applies post-fixes; the second writes
        /// numbered log rows for the same tree. The rows come first, each ending in '\n', then a
        /// blank line, the log rows, the format version and the delivery time line.
        /// </summary>
        private string ConsToString(ConsCalcResult cons, InputInfo inputInfo)
        {
            try
            {
                List<ConsTempResult> consouts = new List<ConsTempResult>();
                StringBuilder res = new StringBuilder();
                StringBuilder sbLog = new StringBuilder();

                foreach (var country in cons.CountryResults)
                {
                    foreach (var countryUnit in country.CountryUnits)
                    {
                        // A fresh context for each country unit, so tariff and tariff-unit nodes
                        // from one unit never feed the rows of another.
                        TempConsData data = new TempConsData();
                        var unitOuts = ConsTempResultIterator(countryUnit, data, cons, inputInfo);
                        foreach (var c in unitOuts)
                        {
                            // Fixes run only after the whole subtree is converted, so they see the
                            // unit's last TariffUnitResult even for rows converted before it.
                            // TariffFix depends on this to fill in weight, cost and volume.
                            if (c.Source != null && _knownPostParseFix.ContainsKey(c.Source.GetType()))
                                _knownPostParseFix[c.Source.GetType()].Invoke(c, data, inputInfo);
                        }
                        consouts.AddRange(unitOuts);
                    }
                }
                TempLogData rowNumber = new TempLogData();
                // Row numbering starts at 1 and continues across all country units, so each number
                // is unique within the whole log.
                rowNumber.RowNumber = 1;
                foreach (var country in cons.CountryResults)
                {
                    foreach (var countryUnit in country.CountryUnits)
                    {
                        ConsOutLogBuilderIterator(countryUnit, rowNumber, 0, sbLog);
                    }
                }

                foreach (var consout in consouts)
                {
                    res.Append(consout.ToString() + "\n");
                }
                // There is no newline between the log block and the version, because each log row
                // already ends with AppendLine.
                return string.Format("{0}\n{1}{2}\nТермін доставки: {3}", res, sbLog, _answerFormatVersion, cons.TravelTime);

            }
            catch (Exception e)
            {
                _lastError = "Calculated cons parse error:\r\n" + e.ToString();
                LogingFunc("Calculated cons parse error: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// Pre-order depth-first walk: a node's row comes before its children's rows. A null from a
        /// converter drops only that node's row, and its children are still visited. An unlisted
        /// type throws, which ConsToString catches and turns into an empty answer with an error.
        /// </summary>
        private List<ConsTempResult> ConsTempResultIterator(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            List<ConsTempResult> list = new List<ConsTempResult>();
            if (_knownParseFunc.ContainsKey(unit.GetType()))
            {
                ConsTempResult res = _knownParseFunc[unit.GetType()].Invoke(unit, data, cons, inputInfo);
                if (res != null)
                    list.Add(res);
                foreach (LogUnitResult child in unit.Childs)
                {
                    list.AddRange(ConsTempResultIterator(child, data, cons, inputInfo));

                }
            }
            else { throw new ArgumentOutOfRangeException(string.Format("Response with type {0} not supported!", unit.GetType().ToString())); }

            return list;
        }

        /// <summary>
        /// Also pre-order. Each child receives, as its parent number, the counter value right after
        /// its parent's builder ran: the last row that parent wrote or reserved. With the counter
        /// at 1, a country unit whose tariff has one tariff unit goes like this: the country unit
        /// moves the counter to 2, the tariff to 3, and the tariff unit writes row 4 under 3 and
        /// row 5 under 4.
        /// </summary>
        private void ConsOutLogBuilderIterator(LogUnitResult unit, TempLogData data, int parentRowNumber, StringBuilder sb)
        {
            if (_knownLogBuilderAct.ContainsKey(unit.GetType()))
            {
                _knownLogBuilderAct[unit.GetType()].Invoke(unit, data, parentRowNumber, sb);
                int rNum = data.RowNumber;
                foreach (LogUnitResult child in unit.Childs)
                {
                    ConsOutLogBuilderIterator(child, data, rNum, sb);
                }
            }
        }

        #region IterationFunctions
        /// <summary>
        /// Records the country unit as context for its descendants and emits no row. Every other
        /// converter reads its NormDoc, so a country unit must be visited before them.
        /// </summary>
        private ConsTempResult CountryUnitOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            data.CountryUnint = (CountryUnit)unit;
            return null;
        }
        /// <summary>
        /// Emits the tariff row with code 0, leaving weight, volume and unit sum at 0 for TariffFix
        /// to fill once the tariff unit is known. NormDoc is 1 only for PR_10_01. The currency
        /// country always comes from the first unit of the first country result.
        /// </summary>
        private ConsTempResult TariffOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            data.Tariff = (TariffResult)unit;
            var unitSource = (TariffResult)unit;
            ConsTempResult outTemp = new ConsTempResult();
            outTemp.Code = 0;
            outTemp.NormDoc = data.CountryUnint.NormDoc == NormDocEnum.PR_10_01 ? 1 : 0;
            outTemp.UnitSumAfter = 0;
            outTemp.Volume = 0;            
            outTemp.MinWeight = 0;
            outTemp.Measure = Helper.MeasureCodeConverter(unitSource.Measure);
            outTemp.CurrencyCountryCode = Helper.GetCurencyCountryCode(cons.Tariff.CurrencyId, cons.CountryResults[0].CountryUnits[0].CountryId);
            outTemp.SpecTarif = 0;
            outTemp.Round = unitSource.Tariff.Round;
            outTemp.UnitRound = unitSource.TariffUnit.Round;
            outTemp.Weight = 0;
            outTemp.UnitVAT = Helper.CalcUnitVat(unitSource.Tariff.CostVat, unitSource.Tariff.Cost);
            outTemp.SumVAT = Helper.CalcVat(unitSource.Tariff.CostVat, unitSource.Tariff.Cost);
            outTemp.Source = unit;
            return outTemp;
        }
        /// <summary>
        /// Stores itself as the current tariff unit for later coefficient rows. MinWeight is 1 when
        /// the calculated wagon weight differs from the cargo weight, so 60 against 55 gives 1.
        /// </summary>
        private ConsTempResult TariffUnitOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            data.TariffUnit = (TariffUnitResult)unit;
            var unitSource = (TariffUnitResult)unit;
            ConsTempResult outTemp = new ConsTempResult();
            outTemp.Code = 0;
            outTemp.NormDoc = data.CountryUnint.NormDoc == NormDocEnum.PR_10_01 ? 1 : 0;
            outTemp.UnitSumAfter = unitSource.BasicTariff.Item2;
            outTemp.Volume = Helper.GetVolumeByMeasure(unitSource.Measure, data.CountryUnint, unitSource, inputInfo);
            outTemp.MinWeight = unitSource.WagonWeightCalc == unitSource.WagonCargoWeight ? 0 : 1;
            outTemp.Measure = Helper.MeasureCodeConverter(unitSource.Measure);
            outTemp.CurrencyCountryCode = Helper.GetCurencyCountryCode(cons.Tariff.CurrencyId, cons.CountryResults[0].CountryUnits[0].CountryId);
            outTemp.SpecTarif = (int)unitSource.SpecialRate;
            outTemp.Round = unitSource.Tariff.Round;
            outTemp.UnitRound = unitSource.TariffUnit.Round;
            outTemp.Weight = 0;
            outTemp.UnitVAT = Helper.CalcUnitVat(unitSource.Tariff.CostVat, unitSource.Tariff.Cost);
            outTemp.SumVAT = Helper.CalcVat(unitSource.Tariff.CostVat, unitSource.Tariff.Cost);
            outTemp.Source = unit;
            return outTemp;
        }
        /// <summary>
        /// Produces no row; ConsTempResultIterator still walks its children.
        /// </summary>
        private ConsTempResult TariffUnitBasicOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            return null;
        }
        /// <summary>
        /// Uses data.TariffUnit for volume and MinWeight, so a TariffUnitResult must have been
        /// visited earlier in the same country unit; otherwise the access throws and the whole
        /// answer fails.
        /// </summary>
        private ConsTempResult CoeffUnitOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            var unitSource = (CoeffUnit)unit;
            ConsTempResult outTemp = new ConsTempResult();
            outTemp.Code = unitSource.CodeTariff;
            outTemp.NormDoc = data.CountryUnint.NormDoc == NormDocEnum.PR_10_01 ? 1 : 0;
            outTemp.UnitSumAfter = unitSource.OriginalValue.Cost;
            outTemp.Volume = Helper.GetVolumeByMeasure(unitSource.Measure, data.CountryUnint, data.TariffUnit, inputInfo);
            outTemp.MinWeight = data.TariffUnit.WagonWeightCalc == data.TariffUnit.WagonCargoWeight ? 0 : 1;
            outTemp.Measure = Helper.MeasureCodeConverter(unitSource.Measure);
            outTemp.CurrencyCountryCode = Helper.GetCurencyCountryCode(cons.Tariff.CurrencyId, cons.CountryResults[0].CountryUnits[0].CountryId);
            outTemp.SpecTarif = 0;
            outTemp.Round = unitSource.OriginalValue.Round;
            outTemp.UnitRound = 0;
            outTemp.Weight = 0;
            outTemp.UnitVAT = Helper.CalcUnitVat(unitSource.OriginalValue.CostVat, unitSource.OriginalValue.Cost);
            outTemp.SumVAT = Helper.CalcVat(unitSource.OriginalValue.CostVat, unitSource.OriginalValue.Cost);
            outTemp.Source = unit;
            return outTemp;
        }
        /// <summary>
        /// The VAT fields are zero, and the after-sum is also copied to UnknownField. A coefficient
        /// with code 0 produces no row, but its children are still walked.
        /// </summary>
        private ConsTempResult CoeffValueUnitOut(LogUnitResult unit, TempConsData data, ConsCalcResult cons, InputInfo inputInfo)
        {
            var unitSource = (CoeffValueUnit)unit;
            ConsTempResult outTemp = new ConsTempResult();
            outTemp.Code = unitSource.CodeTariff;
            outTemp.NormDoc = data.CountryUnint.NormDoc == NormDocEnum.PR_10_01 ? 1 : 0;
            outTemp.UnitSumAfter = unitSource.SumAfter.Item2;
            outTemp.Volume = Helper.GetVolumeByMeasure(unitSource.Measure, data.CountryUnint, data.TariffUnit, inputInfo);
            outTemp.MinWeight = data.TariffUnit.WagonWeightCalc == data.TariffUnit.WagonCargoWeight ? 0 : 1;
            outTemp.Measure = Helper.MeasureCodeConverter(unitSource.Measure);
            outTemp.CurrencyCountryCode = Helper.GetCurencyCountryCode(cons.Tariff.CurrencyId, cons.CountryResults[0].CountryUnits[0].CountryId);
            outTemp.SpecTarif = 0;
            outTemp.Round = unitSource.Round;                        
            outTemp.UnitRound = 0;
            outTemp.Weight = 0;
            outTemp.UnitVAT = 0;
            outTemp.SumVAT = 0;
            outTemp.UnknownField = unitSource.SumAfter.Item2;
            outTemp.Source = unit;
            if (outTemp.Code!=0)
                return outTemp;
            else
                return null;
        }

        #endregion

        #region LogBuilderFunctions
        /// <summary>
        /// Writes no text but still reserves a row number, which its children use as their parent
        /// number.
        /// </summary>
        private void CountryUnitLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            tempData.RowNumber++;
        }
        /// <summary>
        /// Like CountryUnitLogBuilder, it only reserves a number.
        /// </summary>
        private void TariffLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            tempData.RowNumber++;
        }
        /// <summary>
        /// Writes two rows: a summary of wagon count, weights, cost and currency under the parent,
        /// then the per-wagon tariff as a child of that summary. Costs are printed with two decimal
        /// places, so 1234.5 prints as 1234.50.
        /// </summary>
        private void TariffUnitResulLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            var unitSource = (TariffUnitResult)unit;

            string tmpStr = string.Format("{0} ваг по {1} т(розрахункова вага:{2}т). {3} {4}", unitSource.WagonCount,
                        unitSource.WagonCargoWeight, unitSource.WagonWeightCalc,
                        unitSource.Tariff.Cost.ToString("F2"), Helper.GetCurrencyAbbr(unitSource.Tariff.CurrencyId));
            tempData.RowNumber++;
            sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, parentRowNumber, tmpStr, unitSource.DocumentLink));
            tempData.RowNumber++;
            tmpStr = string.Format("Тариф за 1 ваг:{0} {1}", unitSource.BasicTariff.Item2.ToString("F2"),
                Helper.GetCurrencyAbbr(unitSource.BasicTariff.Item1));
            sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, tempData.RowNumber - 1, tmpStr, unitSource.DocumentLink));
        }
        /// <summary>
        /// Writes the basic tariff row, then optional comment and formula rows. Both are children
        /// of the basic row rather than of each other.
        /// </summary>
        private void TariffBasicLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            var unitSource = (TariffUnitBasic)unit;
            tempData.RowNumber++;
            string tmpStr = string.Format("{0}: {1} {2}", unitSource.Name, unitSource.TariffBasic.Item2.ToString("F2"), Helper.GetCurrencyAbbr(unitSource.TariffBasic.Item1));
            sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, parentRowNumber, tmpStr, unitSource.DocumentLink));
            
            int rowBaseNumber = tempData.RowNumber;
            //comment под формулой со слешом (если есть)
            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                tempData.RowNumber++;
                sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, rowBaseNumber, unitSource.Comment, ""));
            }
            //старая версия формулы
            if (!string.IsNullOrWhiteSpace(unitSource.Formula))
            {
                tempData.RowNumber++;
                sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, rowBaseNumber, unitSource.Formula, ""));
            }
        }
        /// <summary>
        /// Writes one row with the name, formula, and the sums before and after, in the
        /// before-sum's currency. An optional comment becomes a child of that row.
        /// </summary>
        private void CoeffValueUnitLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            var unitSource = (CoeffValueUnit)unit;
            string tmpStr = string.Format("{0} ({1}): {2} {3} = {4} {5}", unitSource.Name, unitSource.Formula,
                     unitSource.SumBefore.Item2.ToString("F2"), unitSource.Formula,
                     unitSource.SumAfter.Item2.ToString("F2"), Helper.GetCurrencyAbbr(unitSource.SumBefore.Item1));
            tempData.RowNumber++;
            sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, parentRowNumber, tmpStr, unitSource.DocumentLink));
            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                tempData.RowNumber++;
                sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, tempData.RowNumber - 1, unitSource.Comment, ""));
            }
        }

        /// <summary>
        /// Writes the coefficient name under the parent, then optional comment and formula rows.
        /// Both are children of the name row, and each carries the document link.
        /// </summary>
        private void CoeffUnitLogBuilder(LogUnitResult unit, TempLogData tempData, int parentRowNumber, StringBuilder sb)
        {
            var unitSource = (CoeffUnit)unit;
            
            tempData.RowNumber++;
            int rowBaseNumber = tempData.RowNumber;
            sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, parentRowNumber, unitSource.Name, unitSource.DocumentLink));
            
            //comment под формулой со слешом (если есть)
            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                tempData.RowNumber++;
                sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, rowBaseNumber, unitSource.Comment, unitSource.DocumentLink));
            }
            //старая версия формулы
            if (!string.IsNullOrWhiteSpace(unitSource.Formula))
            {
                tempData.RowNumber++;
                sb.AppendLine(Helper.BuildLogRow(tempData.RowNumber, rowBaseNumber, unitSource.Formula, unitSource.DocumentLink));
            }
        }
        #endregion

        #region MapLogBuilderFunctions
        private void CountryUnitMapLogBuilder(LogUnitResult unit, int tabLevel, StringBuilder sb)
        {
        }
        private void TariffMapLogBuilder(LogUnitResult unit, int tabLevel, StringBuilder sb)
        {
        }
        /// <summary>
        /// Writes indented plain lines: the summary at the given level, then the scheme and the
        /// per-wagon tariff one level deeper.
        /// </summary>
        private void TariffUnitResulMapLogBuilder(LogUnitResult unit, int tab, StringBuilder sb)
        {
            var unitSource = (TariffUnitResult)unit;


            string tmpStr = string.Format(Helper.TabBuilder(tab) + "{0} ваг по {1} т(расч. вес:{2}т).{3}", unitSource.WagonCount,
                       unitSource.WagonCargoWeight, unitSource.WagonWeightCalc,
                       unitSource.Tariff.Cost.ToString("F2"));
            sb.AppendLine(tmpStr);
            tab++;
            sb.AppendLine(string.Format("{0}Тарифная схема №{1}:{2}", Helper.TabBuilder(tab), unitSource.Schema, unitSource.SchemaName));
            sb.AppendLine(string.Format("{0}Тариф за 1 ваг:{1}", Helper.TabBuilder(tab), unitSource.BasicTariff.Item2));


        }
        /// <summary>
        /// Indents one level past the given one, and the comment one level further.
        /// </summary>
        private void TariffBasicMapLogBuilder(LogUnitResult unit, int tab, StringBuilder sb)
        {

            var unitSource = (TariffUnitBasic)unit;
            tab++;
            string tmpStr = string.Format("{0}{1}: {2}", Helper.TabBuilder(tab), unitSource.Name, unitSource.TariffBasic);
            sb.AppendLine(tmpStr);
            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                tab++;
                sb.AppendLine(string.Format("{0}{1}", Helper.TabBuilder(tab), unitSource.Comment));
            }
        }
        /// <summary>
        /// Appends the document reference only when a link is present. A comment goes one level
        /// deeper.
        /// </summary>
        private void CoeffValueUnitMapLogBuilder(LogUnitResult unit, int tab, StringBuilder sb)
        {
            var unitSource = (CoeffValueUnit)unit;
            if (!string.IsNullOrWhiteSpace(unitSource.DocumentLink))
                sb.AppendLine(string.Format("{0}{1} ({2}): {3} {4} = {5} --- Ссылается на документ:{6}", Helper.TabBuilder(tab), unitSource.Name, unitSource.Formula,
                       unitSource.SumBefore.Item2, unitSource.Formula,
                       unitSource.SumAfter.Item2, unitSource.DocumentLink));
            else
                sb.AppendLine(string.Format("{0}{1} ({2}): {3} {4} = {5}", Helper.TabBuilder(tab), unitSource.Name, unitSource.Formula,
                       unitSource.SumBefore.Item2, unitSource.Formula,
                       unitSource.SumAfter.Item2));

            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                tab++;
                sb.AppendLine(string.Format("{0}{1}", Helper.TabBuilder(tab), unitSource.Comment));
            }

        }

        /// <summary>
        /// Comment and formula share one extra indent level; the isAdded flag keeps the level from
        /// growing twice.
        /// </summary>
        private void CoeffUnitMapLogBuilder(LogUnitResult unit, int tab, StringBuilder sb)
        {
            var unitSource = (CoeffUnit)unit;
            bool isAdded = false;
            sb.AppendLine(string.Format("{0}{1}: {2}", Helper.TabBuilder(tab),
                    unitSource.Name, unitSource.Value.Cost.ToString("F2")));
            if (!string.IsNullOrWhiteSpace(unitSource.Comment))
            {
                if (!isAdded)
                {
                    isAdded = true;
                    tab++;
                }
                sb.AppendLine(string.Format("{0}{1}", Helper.TabBuilder(tab), unitSource.Comment));
            }
            if (!string.IsNullOrWhiteSpace(unitSource.Formula))
            {
                if (!isAdded)
                {
                    isAdded = true;
                    tab++;
                }
                sb.AppendLine(string.Format("{0}Правило: {1}", Helper.TabBuilder(tab), unitSource.Formula));
            }
        }
        #endregion

        #region OutPostFixFunctions
        private void CountryUnitFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
        }
        private void TariffFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            tempRes.UnitSumAfter = data.TariffUnit.TariffUnit.Cost;
            if (tempRes.Round == -1)
                tempRes.Round = 0;
            if (tempRes.UnitRound == -1)
                tempRes.UnitRound = 0;
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
            tempRes.UnknownField = tempRes.UnitSumAfter;
            tempRes.Volume = Helper.GetVolumeByMeasure(data.Tariff.Measure, data.CountryUnint, data.TariffUnit, inputInfo);
        }
        private void TariffUnitFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            if (tempRes.Round == -1)
                tempRes.Round = 0;
            if (tempRes.UnitRound == -1)
                tempRes.UnitRound = 0;
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
        }
        private void CoeffUnitFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
        }
        private void CoeffValueUnitFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            if (tempRes.Round == -1)
                tempRes.Round = 0;
            if (tempRes.UnitRound == -1)
                tempRes.UnitRound = 0;
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
        }
        private void CoeffBasicFix(ConsTempResult tempRes, TempConsData data, InputInfo inputInfo)
        {
            tempRes.Weight = data.TariffUnit.WagonWeightCalc;
        }
        #endregion
        #endregion

        #region Loging
        /// <summary>
        /// Appends a timestamped line to the shared log file under the static write lock. Every
        /// failure is swallowed, so logging never disturbs a calculation. The lock is released only
        /// if held, because EnterWriteLock itself may throw.
        /// </summary>
        private void LogingFunc(string text)
        {
            try
            {
                _rwLock.EnterWriteLock();
                // A new file is created empty and given read and execute access for the world SID.
                // On platforms without ACL support, that step is skipped.
                if (!File.Exists(_logPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_logPath));
                    var fInfo = new FileInfo(_logPath);
                    fInfo.Create().Dispose();
                    try
                    {
                    var fileSec = fInfo.GetAccessControl();
                    var account = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    fileSec.AddAccessRule(new FileSystemAccessRule(account, FileSystemRights.ReadAndExecute, AccessControlType.Allow));
                    fInfo.SetAccessControl(fileSec);
                    }
                    catch (PlatformNotSupportedException) { } // платформа без ACL
                }
                // Opened for appending only and shared for read and write, so other instances and
                // readers can open the same file.
                if (_logStream == null)
                    _logStream = new FileStream(_logPath, FileMode.Append, FileSystemRights.AppendData, FileShare.ReadWrite, 4096, FileOptions.None);
                // Each entry is UTF-16 text: current time, a tab, the message and CRLF. Flushing
                // after every write keeps the file current if the process ends.
                byte[] b = Encoding.Unicode.GetBytes(DateTime.Now.ToString() + "\t" + text + "\r\n");
                _logStream.Write(b, 0, b.Length);
                _logStream.Flush();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (_rwLock.IsWriteLockHeld)
                    _rwLock.ExitWriteLock();
            }

        }

        #endregion

        #region Converter
        /// <summary>
        /// Maps post types 0, 1 and 2 to 1, 2 and 4; any other value, negatives included, gives 8.
        /// </summary>
        private int ConvertToPostTypeEmunValues(int postType)
        {
            if (postType==0)
                return 1;
            else if (postType==1)
                return 2;
            else if (postType == 2)
                return 4;
            else
                return 8;
        }

        #endregion

        #region Creators

        /// <summary>
        /// Replaces the route's segments with a single segment from the header's start station to
        /// its end station, using the given length as both real and tariff length.
        /// </summary>
        private void FillRwAdminSegment(RouteLight route, RouteHeaderConsLight routeHeaderConsLight, int postType, int routeLength)
        {
            route.RwAdminsSegments = new List<RouteSegmentLight>();
            route.RwAdminsSegments.Add(new RouteSegmentLight()
            {
                FirstStation = new StationLight(routeHeaderConsLight.StationFrom.Id, routeHeaderConsLight.StationFrom.RwAdminId),
                LastStation = new StationLight(routeHeaderConsLight.StationTo.Id, routeHeaderConsLight.StationTo.RwAdminId),
                PostsType = new KeyValuePair<string, int>("", ConvertToPostTypeEmunValues(postType)),
                RealLength = routeLength,
                TariffLength = routeLength,
                TransportationKind = new KeyValuePair<string, int>("", 0)
            });
        }
        /// <summary>
        /// Replaces the trace with two points, start then end, and puts the whole length on the end
        /// point; the start keeps its default distance.
        /// </summary>
        private void FillTrace(RouteLight route, RouteHeaderConsLight routeHeaderConsLight, int routeLength)
        {
            route.RouteTrace = new List<RouteTraceLight>();
            route.RouteTrace.Add(new RouteTraceLight() { Station = new StationLight(routeHeaderConsLight.StationFrom.Id, routeHeaderConsLight.StationFrom.RwAdminId) });
            route.RouteTrace.Add(new RouteTraceLight() { Station = new StationLight(routeHeaderConsLight.StationTo.Id, routeHeaderConsLight.StationTo.RwAdminId) });
            route.RouteTrace[1].Distance = routeLength;
        }
        #endregion
    }
}
