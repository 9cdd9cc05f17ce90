using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Text;

namespace EldaNix.Diagnostics
{
	/// <summary>
	/// Summary description for TraceListenerBase.
	/// </summary>
	public abstract class TraceListenerBase : TraceListener
    {
        /// <summary>
        /// Partial Write calls are buffered per thread. WriteLine adds the prefixes and hands the
        /// finished line asynchronously to WriteToBackStore.
        /// </summary>
        private delegate void WriteMethod(String Message);

        #region Data Definitions

        private string category = String.Empty;
        private bool showCaller;
        private bool showTime;
        private bool showThread;
        private LocalDataStoreSlot dataSlot;

        private WriteMethod dataMethod;

        #endregion

        #region Constructors

        public TraceListenerBase() : this(string.Empty) {}

        public TraceListenerBase(string initData) {
            // The buffer is per thread, so fragments written by different threads do not mix
            // within one line.
            dataSlot = Thread.AllocateDataSlot();
            // Lines are delivered through BeginInvoke on this delegate, so WriteToBackStore runs
            // off the calling thread.
            dataMethod = new WriteMethod(this.WriteToBackStore);

            if (initData != String.Empty)
                InitializeProperties(initData);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Property to hold the flag to include the calling method in the output
        /// </summary>
        public Boolean ShowCaller
        {
            get { return showCaller; }
            set { showCaller = value; }
        }

        /// <summary>
        /// Property to hold the flag to include the calling thread in the output.
        /// </summary>
        public Boolean ShowThread
        {
            get { return showThread; }
            set { showThread = value; }
        }

        /// <summary>
        /// Property to hold the flag to include the time of the debug write.
        /// </summary>
        public Boolean ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
        #endregion


        /// <summary>
        /// EndInvoke completes the asynchronous call. An exception thrown by WriteToBackStore comes
        /// out here.
        /// </summary>
        private void callBackMethod(IAsyncResult ar)
        {
            ((WriteMethod)ar.AsyncState).EndInvoke(ar);
        }

        /// <summary>
        /// This method should actually write out the data.
        /// </summary>
        /// <param name="message">The String to write.</param>
        protected abstract void WriteToBackStore(String message);

        /// <summary>
        /// An exception is written with ToString, which includes the stack trace. It skips the
        /// per-thread buffer and the prefixes.
        /// </summary>
        protected virtual void WriteToBackStore(Exception ex)
        {
            WriteToBackStore(ex.ToString());
        }

        /// <summary>
        /// Initialize the properties on this TraceListener based on the string value from the config file.
        /// </summary>
        /// <param name="initData">The config file string.</param>
        protected virtual void InitializeProperties(string initData)
        {
            // For each public property, the code finds its name anywhere in initData, then takes
            // the value after the next '=' up to the next comma, trimmed and lowercased. For
            // example, "ShowTime=true, Size=4k" sets ShowTime to true and an int Size to 4096.
            PropertyInfo[] traceProps = this.GetType().GetProperties();
            int propLoc = -1;

            foreach (PropertyInfo pi in traceProps)
            {
                // Find the property looking for
                propLoc = initData.IndexOf(pi.Name);

                // Check the Property is found
                if (propLoc >= 0)
                {
                    // Move to the Value
                    propLoc = initData.IndexOf("=", propLoc);

                    // Check that an equal sign was found
                    if (propLoc >= 0)
                    {
                        // Move past equal sign
                        propLoc++;

                        //  Find the next hard terminator or comma
                        int hardLoc = initData.IndexOf(",", propLoc);

                        string newValue = String.Empty;

                        if (hardLoc > propLoc)
                            newValue = initData.Substring(propLoc, (hardLoc - propLoc)).Trim().ToLower();
                        else
                            newValue = initData.Substring(propLoc).Trim().ToLower();

                        if (pi.PropertyType.IsPrimitive)
                        {
                            object convertedValue = null;
                            int isKbM = 1;

                            // Get Multiplier
                            if (newValue.EndsWith("m"))
                            { isKbM = 1024 * 1024; newValue = newValue.Substring(0, newValue.Length - 1); }
                            else if (newValue.EndsWith("k"))
                            { isKbM = 1024; newValue = newValue.Substring(0, newValue.Length - 1); }

                            // Convert to object
                            try
                            {
                                if (isKbM != 1)
                                {
                                    // The multiplication is checked, so an overflow throws and the
                                    // property is left unchanged.
                                    if (pi.PropertyType == typeof(int)) convertedValue = checked(int.Parse(newValue) * isKbM);
                                    if (pi.PropertyType == typeof(long)) convertedValue = checked(long.Parse(newValue) * isKbM);
                                }

                                if (convertedValue == null)
                                    convertedValue = pi.PropertyType.InvokeMember("Parse", BindingFlags.InvokeMethod, null, null, new string[] { newValue });

                                // Parse and conversion failures are ignored, and the property
                                // keeps its previous value.
                                pi.SetValue(this, convertedValue, null);
                            }
                            catch { }
                        }
                        else
                        {
                            // Just Set the String Value
                            pi.SetValue(this, newValue, null);
                        }
                    }
                }	// End of Element_Found
            }
        }

        #region Overrides

        /// <summary>
        /// Writes the value of the object's <see cref="M:System.Object.ToString"></see> method to the output method this instance writes to.
        /// </summary>
        /// <param name="o">An <see cref="T:System.Object"></see> whose fully qualified class name you want to write.</param>
        public override void Write(object o)
        {
            Write(o.ToString());
        }

        /// <summary>
        /// Writes the value of the object's <see cref="M:System.Object.ToString"></see> method to the output method this instance writes to, with the given category.
        /// </summary>
        /// <param name="o">An <see cref="T:System.Object"></see> whose fully qualified class name you want to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public override void Write(object o, string category)
        {
            Write(o.ToString(), category);
        }

        /// <summary>
        /// When overridden in a derived class, writes the specified message to the listener you create in the derived class.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void Write(string message)
        {
            StringBuilder sb = (StringBuilder)Thread.GetData(dataSlot);
            if (sb == null)
            {
                sb = new StringBuilder();
                Thread.SetData(dataSlot, sb);
            }

            sb.Append(message);
        }

        /// <summary>
        /// Writes a category name and a message to the listener you create when you implement the <see cref="T:System.Diagnostics.TraceListener"></see> class.
        /// </summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public override void Write(string message, string category)
        {
            // The first non-null category is kept until the next WriteLine uses it and clears it.
            if (category != null && this.category == string.Empty)
                this.category = category;

            this.Write(message);
        }

        /// <summary>
        /// Writes the value of the object's <see cref="M:System.Object.ToString"></see> method to the listener you create when you implement the <see cref="T:System.Diagnostics.TraceListener"></see> class, followed by a line terminator.
        /// </summary>
        /// <param name="o">An <see cref="T:System.Object"></see> whose fully qualified class name you want to write.</param>
        public override void WriteLine(object o)
        {
            if (o != null)
            {
                if (o is Exception)
                {
                    this.WriteToBackStore((Exception)o);
                    return;
                }

                this.WriteLine(o.ToString());
            }
        }

        /// <summary>
        /// Writes a category name and the value of the object's <see cref="M:System.Object.ToString"></see> method to the listener you create when you implement the <see cref="T:System.Diagnostics.TraceListener"></see> class, followed by a line terminator.
        /// </summary>
        /// <param name="o">An <see cref="T:System.Object"></see> whose fully qualified class name you want to write.</param>
        /// <param name="category">A category name used to organize the output.</param>		
        public override void WriteLine(object o, string category)
        {
            if (category != null && this.category == string.Empty)
                this.category = category;

            this.WriteLine(o);
        }

        /// <summary>
        /// Writes a message to the listener you create when you implement the <see cref="T:System.Diagnostics.TraceListener"></see> class, followed by a line terminator.
        /// </summary>
        /// <param name="message">A message to write.</param>
        public override void WriteLine(string message)
        {
            StringBuilder sb = (StringBuilder)Thread.GetData(dataSlot);
            // The new builder is not stored, because the slot is cleared further down anyway.
            if (sb == null)
                sb = new StringBuilder();

            sb.AppendLine(message);

            if (category != string.Empty)
            {
                // Prefixes are inserted at the front in reverse order, so the line reads: time,
                // thread, caller, category, message. Each prefix is followed by IndentSize spaces.
                sb.Insert(0, " ", IndentSize);
                sb.Insert(0, category);
                category = string.Empty;
            }

            if (showCaller)
            {
                StackTrace st = new StackTrace();
                for (int i = 0; i < st.FrameCount; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    // This looks for the Trace or Debug WriteLine frame. The frame after it is the
                    // code that called it.
                    if (sf.GetMethod().Name.Equals("WriteLine"))
                    {
                        if (sf.GetMethod().DeclaringType.Equals(typeof(Trace)) || sf.GetMethod().DeclaringType.Equals(typeof(Debug)))
                        {
                            if (i >= (st.FrameCount - 1))
                                break;

                            sf = st.GetFrame(i + 1);
                            sb.Insert(0, " ", IndentSize);
                            sb.Insert(0, sf.GetMethod().DeclaringType.ToString() + "." + sf.GetMethod().Name);
                            break;
                        }
                    }
                }
            }

            // Unnamed threads get no thread prefix.
            if (ShowThread && Thread.CurrentThread.Name != null && Thread.CurrentThread.Name != string.Empty)
            {
                sb.Insert(0, " ", IndentSize);
                sb.Insert(0, Thread.CurrentThread.Name);
            }

            if (showTime)
            {
                sb.Insert(0, " ", IndentSize);
                sb.Insert(0, DateTime.Now);
            }

            // Clear the Data Slot
            Thread.SetData(dataSlot, null);

            // Call the Async Write Method
            dataMethod.BeginInvoke(sb.ToString(), this.callBackMethod, dataMethod);
        }

        /// <summary>
        /// Writes a category name and a message to the listener you create when you implement the <see cref="T:System.Diagnostics.TraceListener"></see> class, followed by a line terminator.
        /// </summary>
        /// <param name="message">A message to write.</param>
        /// <param name="category">A category name used to organize the output.</param>
        public override void WriteLine(string message, string category)
        {
            if (category != null && this.category == string.Empty)
                this.category = category;

            this.WriteLine(message);
        }

        #endregion
	}
}
