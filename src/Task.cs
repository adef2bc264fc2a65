/*
 * A Task wraps a taskfunc delegate with a TaskParam that holds a success count and a dictionary
 * shared with the other tasks of the same owner. Run keeps calling the delegate while it returns
 * true, counting each success. The first false ends the task, and Run then returns false until
 * ReStart, which also resets the count.
 */
using UnityEngine;
using System.Collections.Generic;

//タスクエクスキューター
public class TaskParam{
    public uint mProceedCount = 0;
    public Dictionary<string,object> mShared;
    public TaskParam(Dictionary<string,object> list){
        mProceedCount = 0;
        mShared = list;
    }
    public void init(){
        mProceedCount = 0;
    }
}

public class Task{
    private taskfunc _func;
    private TaskParam taskparam;
    public bool bFixedUpdate;
    public bool bImmediateExcute;
    private bool state = true;
    
    public Task(taskfunc f,Dictionary<string,object> dic,bool fixedUpdate,bool immediateExcute){
        _func = f;
        taskparam = new TaskParam(dic);
        bFixedUpdate = fixedUpdate;
        bImmediateExcute = immediateExcute;
    }
    public bool Run(){
        if(!state){
            return false;
        }
        // mProceedCount is 0 on the first call and goes up only after a true result, so a delegate
        // can use it to tell its first run from later ones.
        if(_func(taskparam)){
            if(taskparam != null){
                taskparam.mProceedCount++;
            }
            return true;
        }else{
            state = false;
            return false;
        }
    }
    public void ReStart(){
        state = true;
        if(taskparam != null){
            taskparam.init();
        }
    }
    public void Cancel(){
        state = false;
    }
    public string GetMethodName(){
        return _func.Method.Name;
    }
    public taskfunc GetCurrentFunc(){
        return _func;
    }
    public bool IsCurrentTask(taskfunc callback){
        if( _func == callback){
            return true;
        }
        return false;
    }
    public int GetParamCount(){
        // This counts the entries of the shared dictionary, which holds values from every task of
        // the same owner, not only this task's.
        return taskparam.mShared.Count;
    }
}
