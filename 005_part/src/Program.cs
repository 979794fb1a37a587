/*
 * Creates two unsignaled manual-reset events and a semaphore with no free slots, then keeps the
 * process running in an endless loop.
 */
using System.Threading;

class Program
{
    private static void Main(string[] args)
    {
        // Создание объекта Event
        EventWaitHandle eventForW = new EventWaitHandle(false, EventResetMode.ManualReset);
        EventWaitHandle eventForR = new EventWaitHandle(false, EventResetMode.ManualReset);

        // Waits block until a Release; a second Release before any wait throws, since the maximum
        // is 1.
        Semaphore sem = new Semaphore(0, 1);

        while (true)
        {

        }
    }

}
