namespace Dynamics.AX.Application
{
    using System;
    using Microsoft.Dynamics.Ax.Xpp;
    using Microsoft.Dynamics.AX.XppExecutionTraces;
    using System.Collections.Generic;

    public class LACCustomScript_RemoveLACLicenseCode : XppObjectBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly int __k_LACCustomScript_RemoveLACLicenseCodeId;

        public static XppPrePostDelegate __k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate;
        public static XppPrePostDelegate __k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        internal object __Extensions
        {
            get
            {
                return ExtensionClassDebugSupport.GetExtensionsOnObject(typeof(LACCustomScript_RemoveLACLicenseCode), this);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Stack<int>> __ParameterStackDictionary;

        private static string __k_LicenseCodeName;
        private static string __k_LicenseCodeIdTableName;
        private static string __k_SysConfigTableName;

        public static string LicenseCodeName
        {
            get
            {
                return __k_LicenseCodeName;
            }
        }

        public static string LicenseCodeIdTableName
        {
            get
            {
                return __k_LicenseCodeIdTableName;
            }
        }

        public static string SysConfigTableName
        {
            get
            {
                return __k_SysConfigTableName;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("xppc", "7.0.0.0")]
        static LACCustomScript_RemoveLACLicenseCode()
        {
            try
            {
                ReflectionCallHelper.InitializeXppType(@"LACCustomScript_RemoveLACLicenseCode");
                __k_LACCustomScript_RemoveLACLicenseCodeId = PredefinedFunctions.ClassName2Id(@"LACCustomScript_RemoveLACLicenseCode");

                __InitConstantFields();
            }
            catch (System.Exception ex)
            {
                throw new System.ApplicationException(@"InvalidObjectIDAssignment: No ID could be assigned by runtime", ex);
            }
        }

        [System.Diagnostics.DebuggerHidden()]
        public LACCustomScript_RemoveLACLicenseCode()
        {
        }

        [System.Diagnostics.DebuggerHidden()]
        private static void __InitConstantFields()
        {
            __k_LicenseCodeName = @"LACLicenseCode";
            __k_LicenseCodeIdTableName = @"LICENSECODEIDTABLE";
            __k_SysConfigTableName = @"SYSCONFIG";
        }

        private static void __InitStaticFields()
        {
            if (!__k_staticFieldsInitialized)
            {
                __k_staticFieldsInitialized = true;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static bool __k_staticFieldsInitialized
        {
            get
            {
                return CastHelper.ToBoolean(XppSessionStaticVariableHelper.GetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_RemoveLACLicenseCode).TypeHandle.Value, 1)));
            }
            set
            {
                XppSessionStaticVariableHelper.SetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_RemoveLACLicenseCode).TypeHandle.Value, 1), value);
            }
        }

        public override int handle()
        {
            return __k_LACCustomScript_RemoveLACLicenseCodeId;
        }

        [System.Diagnostics.DebuggerHidden()]
        public static void main([System.Runtime.InteropServices.In] Args _args)
        {
            if (LACCustomScript_RemoveLACLicenseCodeCoCHelper.mainList.Count > 0)
            {
                try
                {
                    if (getMainParameterStack() == null)
                    {
                        setMainParameterStack(new System.Collections.Generic.Stack<int>());
                    }

                    getMainParameterStack().Push(0);

                    LACCustomScript_RemoveLACLicenseCodeCoCHelper.mainCoC(default(LACCustomScript_RemoveLACLicenseCode), _args);
                }
                finally
                {
                    getMainParameterStack().Pop();

                    if (getMainParameterStack().Count <= 0)
                    {
                        setMainParameterStack(null);
                    }
                }
            }
            else
            {
                mainImplementation(_args);
            }
        }

        public delegate void mainDelegate(Args p0);

        public class LACCustomScript_RemoveLACLicenseCodeCoCHelper
        {
            public static List<mainDelegate> mainList = new List<mainDelegate>(4);

            [System.Diagnostics.DebuggerHidden]
            public static void mainCoC(LACCustomScript_RemoveLACLicenseCode instance, Args arg0)
            {
                System.Collections.Generic.Stack<int> paramList = LACCustomScript_RemoveLACLicenseCode.getMainParameterStack();
                if (paramList != null && mainList != null && paramList.Count != 0)
                {
                    int listIndex;
                    if ((listIndex = paramList.Peek()) < mainList.Count)
                    {
                        mainDelegate nextHandlerInChain = mainList[listIndex];

                        paramList.Pop();
                        paramList.Push(listIndex + 1);

                        nextHandlerInChain(arg0);
                        return;
                    }
                }

                LACCustomScript_RemoveLACLicenseCode.mainImplementation(arg0);
            }
        }

        public static void mainImplementation([System.Runtime.InteropServices.In] Args _args)
        {
            SetPrefixGuard guard = SetPrefixGuard.CreateSetPrefixGuard();
            //Variable that tracks whether the enter method was called for this method so it can be left in the finally block
            bool set__EnterPublisherMethodCalled = false;
            XppPrePostArgs XppPrePostArgsVar = default(XppPrePostArgs);

            try
            {
                set__EnterPublisherMethodCalled = false;
                __InitStaticFields();
                    
                try
                {
                    Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::main", 72u);
                    set__EnterPublisherMethodCalled = ManagedSessionState.EnterPublisherScope("class:LACCustomScript_RemoveLACLicenseCode.main", 122, "Dranovik");

                    if (__k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate != null || __k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate != null)
                    {
                        XppPrePostArgsVar = new XppPrePostArgs(null);

                        if (__k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate != null)
                        {
                            XppPrePostArgsVar.addArg("_args", _args);

                            __k_LACCustomScript_RemoveLACLicenseCodeCoCMainPreDelegate(XppPrePostArgsVar);
                            _args = (Args)XppPrePostArgsVar.getArg("_args");
                        }
                    }

                    guard.PushPrefix("Running custom script: LACCustomScript_RemoveLACLicenseCode");

                    Dictionary dictionary = ((Dictionary)new Dictionary().VerifyKernelClass());
                    int licenseCodeId = dictionary.Licensecodename2id(LicenseCodeName);
                    int nbDeletedAccessCodeRecords = 0;

                    if (licenseCodeId != 0)
                    {
                        Global.info(PredefinedFunctions.strfmt(@"License code ""%1"" exists in metadata, id: %2.", new object[] { LicenseCodeName, licenseCodeId }));
                    }
                    else
                    {
                        Global.info(PredefinedFunctions.strfmt(@"License code ""%1"" does not exist in metadata (removed in LAC 7.4.0).", new object[] { LicenseCodeName }));

                        licenseCodeId = LACCustomScript_RemoveLACLicenseCode.findLicenseCodeIdFromKernelTable(LicenseCodeName);

                        if (licenseCodeId != 0)
                        {
                            Global.info(PredefinedFunctions.strfmt(@"License code ""%1"" found in kernel table %2, id: %3.", new object[] { LicenseCodeName, LicenseCodeIdTableName, licenseCodeId }));
                        }
                    }

                    if (licenseCodeId != 0)
                    {
                        nbDeletedAccessCodeRecords = LACCustomScript_RemoveLACLicenseCode.deleteAccessCodes(licenseCodeId);
                    }
                    else
                    {
                        Global.info(PredefinedFunctions.strfmt(@"License code ""%1"" is not known in this environment. Checking for fully orphaned access code records instead.", new object[] { LicenseCodeName }));
                        nbDeletedAccessCodeRecords = LACCustomScript_RemoveLACLicenseCode.deleteOrphanedAccessCodes();
                    }

                    if (nbDeletedAccessCodeRecords != 0)
                    {
                        Global.info("Restart the AOS (or wait for the next recycle) for License configuration to reflect the change.");
                    }
                    else
                    {
                        Global.info("No access code record has been deleted. Nothing to do.");
                    }
                }
                finally
                {
                    guard.Dispose();
                }

                if (__k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate != null)
                {
                    XppPrePostArgsVar.setArg("_args", _args);
                    XppPrePostArgsVar.setCalledWhen(XppEventHandlerCalledWhen.Post);
                    __k_LACCustomScript_RemoveLACLicenseCodeCoCMainpostDelegate(XppPrePostArgsVar);
                }
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::main", 72u);

                if (set__EnterPublisherMethodCalled)
                {
                    ManagedSessionState.LeavePublisherScope("class:LACCustomScript_RemoveLACLicenseCode.main", 122, "Dranovik");
                }
            }
        }

        private static int findLicenseCodeIdFromKernelTable([System.Runtime.InteropServices.In] string _licenseCodeName)
        {
            IntPtr prefixHandle = default(IntPtr);
            int tryLevel = default(int);
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::findLicenseCodeIdFromKernelTable", 114u);
                int rc = 0;
                Connection conn;
                Statement statement;
                ResultSet resultSet;
                Map sqlValues;
                string query;
                int retryCount;
                int enclosingTryLevel;

                retryCount = PredefinedFunctions.SwapOutRetryCount();
                enclosingTryLevel = PredefinedFunctions.TryStart(ref prefixHandle);

                try
                {
                    tryLevel = PredefinedFunctions.TryBlockLevelCount();

                    try
                    {
                        PredefinedFunctions.EnterTryBlock();
                        conn = (Connection)new Connection().VerifyKernelClass();
                        statement = conn.createStatement();
                        query = PredefinedFunctions.strfmt("SELECT ID FROM %1 WHERE NAME = @licenseCodeName", new object[] { LicenseCodeIdTableName });
                        sqlValues = SqlParams.create();
                        Map_Extension.add(sqlValues, "licenseCodeName", _licenseCodeName);
                        ((SqlStatementExecutePermission)new SqlStatementExecutePermission(query).VerifyKernelClass()).assert();
                        resultSet = statement.executeQueryWithParameters(query, sqlValues);
                        CodeAccessPermission.revertAssert();

                        if (resultSet.next())
                        {
                            rc = resultSet.getInt(1);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        PredefinedFunctions.SetTryBlockLevelCount(tryLevel);
                        CLRInterop.setCLRException(ex);
                        PredefinedFunctions.ttsabort();

                        if (enclosingTryLevel != 0)
                        {
                            throw;
                        }
                        else
                        {
                            Global.warning(PredefinedFunctions.strfmt("Unable to read kernel table %1.", new object[] { LicenseCodeIdTableName }));
                            rc = 0;
                        }
                    }
                }
                finally
                {
                    PredefinedFunctions.delprefix(prefixHandle);
                    PredefinedFunctions.SetTryBlockLevelCount(tryLevel);
                    PredefinedFunctions.ReplaceRetryCount(retryCount);
                }

                return rc;
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::findLicenseCodeIdFromKernelTable", 114u);
            }
        }

        private static string findLicenseCodeNameFromKernelTable([System.Runtime.InteropServices.In] int _licenseCodeId)
        {
            IntPtr prefixHandle = default(IntPtr);
            int tryLevel = default(int);
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::findLicenseCodeNameFromKernelTable", 153u);
                string rc = PredefinedFunctions.GetNullString();
                Connection conn;
                Statement statement;
                ResultSet resultSet;
                Map sqlValues;
                string query;
                int retryCount;
                int enclosingTryLevel;

                retryCount = PredefinedFunctions.SwapOutRetryCount();
                enclosingTryLevel = PredefinedFunctions.TryStart(ref prefixHandle);

                try
                {
                    tryLevel = PredefinedFunctions.TryBlockLevelCount();

                    try
                    {
                        PredefinedFunctions.EnterTryBlock();
                        conn = (Connection)new Connection().VerifyKernelClass();
                        statement = conn.createStatement();
                        query = PredefinedFunctions.strfmt("SELECT NAME FROM %1 WHERE ID = @licenseCodeId", new object[] { LicenseCodeIdTableName });
                        sqlValues = SqlParams.create();
                        Map_Extension.add(sqlValues, "licenseCodeId", _licenseCodeId);
                        ((SqlStatementExecutePermission)new SqlStatementExecutePermission(query).VerifyKernelClass()).assert();
                        resultSet = statement.executeQueryWithParameters(query, sqlValues);
                        CodeAccessPermission.revertAssert();

                        if (resultSet.next())
                        {
                            rc = resultSet.getString(1);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        PredefinedFunctions.SetTryBlockLevelCount(tryLevel);
                        CLRInterop.setCLRException(ex);
                        PredefinedFunctions.ttsabort();

                        if (enclosingTryLevel != 0)
                        {
                            throw;
                        }
                        else
                        {
                            rc = "";
                        }
                    }
                }
                finally
                {
                    PredefinedFunctions.delprefix(prefixHandle);
                    PredefinedFunctions.SetTryBlockLevelCount(tryLevel);
                    PredefinedFunctions.ReplaceRetryCount(retryCount);
                }

                return rc;
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::findLicenseCodeNameFromKernelTable", 153u);
            }
        }

        private static void logAccessCode([System.Runtime.InteropServices.In] SysConfig _sysConfig, [System.Runtime.InteropServices.In] string _description)
        {
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::logAccessCode", 173u);
                Global.info(PredefinedFunctions.strfmt("Found %1: Id %2, Expiration \"%3\", User count %4, License version %5, created %6 by %7, last modified %8 by %9.", new object[] { _description, _sysConfig.id, _sysConfig.expiration, _sysConfig.userCount, _sysConfig.licenseVersion, DateTimeUtil.toStr(DateTimeUtil.applyTimeZoneOffset(_sysConfig.createdDateTime, DateTimeUtil.getUserPreferredTimeZone())), _sysConfig.createdBy, DateTimeUtil.toStr(DateTimeUtil.applyTimeZoneOffset(_sysConfig.modifiedDateTime, DateTimeUtil.getUserPreferredTimeZone())), _sysConfig.modifiedBy }));
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::logAccessCode", 173u);
            }
        }

        private static int deleteAccessCodesBySql([System.Runtime.InteropServices.In] int _licenseCodeId)
        {
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteAccessCodesBySql", 198u);

                Connection conn = (Connection)new Connection().VerifyKernelClass();
                Statement statement = conn.createStatement();
                Map sqlValues = SqlParams.create();
                string query;
                int rc = 0;

                query = PredefinedFunctions.strfmt("DELETE FROM %1 WHERE CONFIGTYPE = @configType AND ID = @licenseCodeId", new object[] { SysConfigTableName });

                Map_Extension.add(sqlValues, "configType", Global.enum2int(ConfigType.AccessCode));
                Map_Extension.add(sqlValues, "licenseCodeId", _licenseCodeId);

                ((SqlStatementExecutePermission)new SqlStatementExecutePermission(query).VerifyKernelClass()).assert();
                rc = statement.executeUpdateWithParameters(query, sqlValues);
                CodeAccessPermission.revertAssert();

                return rc;
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteAccessCodesBySql", 198u);
            }
        }

        private static int deleteAccessCodes([System.Runtime.InteropServices.In] int _licenseCodeId)
        {
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteAccessCodes", 232u);

                SysConfig sysConfig = new SysConfig();
                int nbDeleted = 0;
                int nbToDelete = 0;

                sysConfig.Search(sysConfig.__tablehandle());
                PredefinedFunctions.Where(
                    PredefinedFunctions.newBinNode(
                        PredefinedFunctions.newBinNode(PredefinedFunctions.newFieldExpr(sysConfig, SysConfig.__k_configType_ID), new valueNode((int)ConfigType.AccessCode), 18),
                        PredefinedFunctions.newBinNode(PredefinedFunctions.newFieldExpr(sysConfig, SysConfig.__k_id_ID), new valueNode(_licenseCodeId), 18),
                        13),
                    sysConfig);

                while (sysConfig.NextRec())
                {
                    nbToDelete++;
                    logAccessCode(sysConfig, PredefinedFunctions.strfmt(@"access code record for license code ""%1""", new object[] { LicenseCodeName }));
                }

                if (nbToDelete == 0)
                {
                    Global.info(PredefinedFunctions.strfmt(@"No access code record found for license code ""%1"" (id %2).", new object[] { LicenseCodeName, _licenseCodeId }));
                    return 0;
                }

                PredefinedFunctions.ttsbegin();
                nbDeleted = LACCustomScript_RemoveLACLicenseCode.deleteAccessCodesBySql(_licenseCodeId);
                PredefinedFunctions.ttscommit();

                Global.info(PredefinedFunctions.strfmt(@"Deleted %1 access code record(s) for license code ""%2"" (id %3).", new object[] { nbDeleted, LicenseCodeName, _licenseCodeId }));
                return nbDeleted;
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteAccessCodes", 232u);
            }
        }

        private static int deleteOrphanedAccessCodes()
        {
            __InitStaticFields();

            try
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodEnter(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteOrphanedAccessCodes", 282u);

                SysConfig sysConfig = new SysConfig();
                Set idsToDelete = new Set(Types.Integer);
                SetEnumerator enumerator = null;
                int nbDeleted = 0;

                sysConfig.Search(sysConfig.__tablehandle());
                PredefinedFunctions.Where(
                    PredefinedFunctions.newBinNode(
                        PredefinedFunctions.newBinNode(PredefinedFunctions.newFieldExpr(sysConfig, SysConfig.__k_configType_ID), new valueNode((int)ConfigType.AccessCode), 18),
                        PredefinedFunctions.newBinNode(PredefinedFunctions.newFieldExpr(sysConfig, SysConfig.__k_value_ID), new valueNode(""), 19),
                        13),
                    sysConfig);

                while (sysConfig.NextRec())
                {
                    if (TrueFalseHelper.TrueFalse(new DictLicenseCode(sysConfig.id).VerifyKernelClass()))
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(LACCustomScript_RemoveLACLicenseCode.findLicenseCodeNameFromKernelTable(sysConfig.id)))
                    {
                        logAccessCode(sysConfig, "orphaned access code record");
                        idsToDelete.add(sysConfig.id);
                    }
                }

                if (idsToDelete.empty())
                {
                    Global.info("No orphaned access code record found.");
                    return 0;
                }

                PredefinedFunctions.ttsbegin();

                enumerator = idsToDelete.getEnumerator();

                while (enumerator.Movenext())
                {
                    nbDeleted += LACCustomScript_RemoveLACLicenseCode.deleteAccessCodesBySql(CastHelper.ObjectToInt(enumerator.Current()));
                }

                PredefinedFunctions.ttscommit();

                Global.info(PredefinedFunctions.strfmt("Deleted %1 orphaned access code record(s).", new object[] { nbDeleted }));
                return nbDeleted;
            }
            finally
            {
                Microsoft_Dynamics_AX_XppExecutionTraces.WriteEventXppMethodExit(@"xppSource://Source/LACCustomScript_RemoveLACLicenseCode\AxClass_LACCustomScript_RemoveLACLicenseCode.xpp", "Dynamics.AX.Application.LACCustomScript_RemoveLACLicenseCode::deleteOrphanedAccessCodes", 282u);
            }
        }

        private System.Collections.Generic.Stack<int> getParameterStack(string key)
        {
            if (__ParameterStackDictionary == null)
            {
                __ParameterStackDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Stack<int>>();
            }

            System.Collections.Generic.Stack<int> parameterStack;
            if (__ParameterStackDictionary.TryGetValue(key, out parameterStack))
            {
                return parameterStack;
            }

            parameterStack = new System.Collections.Generic.Stack<int>();
            __ParameterStackDictionary.Add(key, parameterStack);
            return parameterStack;
        }

        private void removeParameterStack(string key)
        {
            __ParameterStackDictionary.Remove(key);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static System.Collections.Generic.Stack<int> getMainParameterStack()
        {
            __InitStaticFields();
            return (System.Collections.Generic.Stack<int>)XppSessionStaticVariableHelper.GetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_RemoveLACLicenseCode).TypeHandle.Value, 2));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static void setMainParameterStack(System.Collections.Generic.Stack<int> value)
        {
            __InitStaticFields();
            XppSessionStaticVariableHelper.SetObjectInSession(XppSessionStaticVariableHelper.GetKey(typeof(LACCustomScript_RemoveLACLicenseCode).TypeHandle.Value, 2), value);
        }
    }
}
