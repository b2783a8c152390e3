' Demo.spin: two PASM tasks for trying the debugger. bu stands for the
' on-chip debugger's utility object, s for a serial object.
CON
  _clkmode = xtal1 + pll16x
  _xinfreq = 5_000_000

OBJ
  bu : "DebugUtility"
  s  : "SerialPort"

VAR
  long command

PUB main
  s.start(31, 30, 0, 115200)
  bu.taskstart(@entry, @command, string("blink"))
  bu.taskstart(@count, @command, 0)
  bu.start
  repeat

DAT
              org     0
entry         mov     dira, mask
              mov     value, #0
loop          xor     outa, mask
              add     value, #1
              jmp     #loop
mask          long    $0001_0000
value         long    0

              org     0
count
              mov     total, #3
again         sub     total, #1
              add     steps, #1
              jmp     #again
total         long    0
steps         long    100
